using UnityEngine;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Effect;
using Priterix.InputHandling;
using Valrarel;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Enemy;
using Priterix.Loot;
using Priterix.Objects;

namespace Priterix.Player {
}
