/*
 * Kamikaze melee attack that adds nothing to EnemyAttackMeleeState and uses its behaviour
 * unchanged.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Weapon;
using Priterix.Player;

public class KamikazeAttackState : EnemyAttackMeleeState
{
}
