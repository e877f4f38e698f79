using UnityEngine;
using Priterix.Effect;
using Priterix.LevelGeneration;
using Priterix.VFX;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Loot;
using Priterix.Inventory;
using Priterix.InputHandling;

namespace Priterix.DivineRelic {
}
