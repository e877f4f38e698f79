using UnityEngine;
using Valrarel;
using Priterix.LevelGeneration;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Ability;
using Priterix.UI;
using Priterix.Loot;


namespace Priterix.Player {
}
