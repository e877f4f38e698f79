using UnityEngine;
using Valrarel;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.Loot;
using Valrarel.Data;
using Priterix.Player.AI;

namespace Priterix.Effect {
}
