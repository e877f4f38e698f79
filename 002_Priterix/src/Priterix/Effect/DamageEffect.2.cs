using UnityEngine;
using Valrarel;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.Fight;
using Priterix.Effect.Obscure;
using Priterix.Audio;
using Priterix.Loot;
using Valrarel.Data;
using Priterix.Player.AI;
using Valrarel.Quit;

namespace Priterix.Effect {
}
