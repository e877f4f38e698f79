/*
 * Spear enemy's melee attack, using EnemyAttackMeleeState unchanged.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;
using Priterix.Weapon;

public class SpearSoldierAttackState : EnemyAttackMeleeState
{
}
