/*
 * Declares an empty abstract class with no members or behaviour.
 */
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public abstract class CompanionAttackMeleeState
{
}
