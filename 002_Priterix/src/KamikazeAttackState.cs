/*
 * Kamikaze melee attack that adds nothing to EnemyAttackMeleeState and uses its behaviour
 * unchanged.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.AR;
using Valrarel.Audio;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Overlay;
using Valrarel.Sense;
using Valrarel.Util;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Health;
using Priterix.Stat;
using Priterix.Weapon;
using Priterix.Player;

public class KamikazeAttackState : EnemyAttackMeleeState
{
}
