/*
 * The maggot's melee attack, using EnemyAttackMeleeState's behaviour unchanged.
 */
using UnityEngine;
using ZenraRen;

public class PoisonMaggotAttackState : EnemyAttackMeleeState
{
}
