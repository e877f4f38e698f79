using UnityEngine;
using Valrarel;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Stat;
using Priterix.GameManager;
using Priterix.Narrative;
using Priterix.Morta;

namespace Priterix.LevelGeneration {
}
