using UnityEngine;
using Priterix.GameManager;
using Valrarel;
using Priterix.Player;
using Priterix.Stat;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Loot;
using Priterix.Narrative;
using Priterix.King;
using Priterix.Enemy;
using Priterix.AI;

namespace Priterix.LevelGeneration {
}
