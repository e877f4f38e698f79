using UnityEngine;
using Valrarel;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.LevelGeneration;
using Priterix.Player;
using Priterix.GameManager;
using Priterix.Loot;

namespace Priterix.Objects {
}
