using UnityEngine;
using Priterix.Family;
using Priterix.LevelGeneration;
using Priterix.Enemy;
using Priterix.Morta;
using Priterix.GameManager;
using Priterix.King;
using Valrarel;
using Priterix.LevelGeneration.Parameters;
using Priterix.LevelGeneration.Merovingian;
using Priterix.UI;
using Priterix.Player;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Narrative;

namespace Priterix.Narrative {
}
