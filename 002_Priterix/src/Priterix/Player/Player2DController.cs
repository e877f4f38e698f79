using UnityEngine;
using Valrarel;
using Priterix.Controller;
using Priterix.LevelGeneration;
using Priterix.HUD;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Container;
using Priterix.Ability;
using Priterix.Stat.Upgrade;
using Priterix.UI;
using Priterix.Loot;
using Priterix.Loot.Serializable;


namespace Priterix.Player {
}
