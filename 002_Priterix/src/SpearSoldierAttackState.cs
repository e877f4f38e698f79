/*
 * Spear enemy's melee attack, using EnemyAttackMeleeState unchanged.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;
using Valrarel.Renderer2D;
using Valrarel.Input;
using Valrarel.Movement;
using Priterix.Weapon;
using Priterix.Core;

public class SpearSoldierAttackState : EnemyAttackMeleeState
{
}
