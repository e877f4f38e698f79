using UnityEngine;
using Priterix.Scene;
using Priterix.Valrarel;
using Valrarel;
using Priterix.Enemy;
using Priterix.LevelGeneration.Merovingian;
using Priterix.LevelGeneration.MapGimmick;
using Priterix.Family;
using Priterix.Player;
using Priterix.Player.Camera;
using Priterix.Trigger;
using Priterix.GameManager;
using Priterix.Camera;
using Priterix.LevelGeneration.Smith;
using Priterix.InputHandling;
using Priterix.AI;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Hazard;
using Priterix.Loot;
using Priterix.Stat;
using Priterix.Planner;
using Priterix.LevelGeneration.Environment;
using Priterix.Container;

namespace Priterix.LevelGeneration {
}
