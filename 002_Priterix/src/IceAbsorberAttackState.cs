/*
 * Names the ice creature's melee attack state, which inherits all its behaviour unchanged.
 */
using UnityEngine;

public class IceAbsorberAttackState : EnemyAttackMeleeState
{

}
