using UnityEngine;
using Valrarel;
using Priterix.Enemy;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Family;
using Priterix.Player;
using Priterix.GameManager;
using Priterix.LevelGeneration.Smith;
using Priterix.InputHandling;
using Priterix.AI;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Hazard;
using Priterix.Loot;
using Priterix.Stat;
using Priterix.Planner;
using Priterix.LevelGeneration.Environment;

namespace Priterix.LevelGeneration {
}
