/*
 * Adapts the shared shooting state to the archer. It supplies the goblin's bow as the range
 * weapon, plays the body and weapon shoot animations with the bow shown, and turns hit animation
 * off while the shot lasts.
 */
using UnityEngine;

using Priterix.Effect;

using Valrarel;
using ZenraRen;
using Priterix.Enemy;

public class ArcherGoblinAttackShootState : EnemyAttackShootState
{
    /// <summary>
    /// The cast assumes the owner is an ArcherGoblin; on any other enemy it yields null.
    /// </summary>
    protected override Priterix.RangeWeaponComponent pRangeWeapon { get { return (this.pEnemy as Priterix.Enemy.ArcherGoblin).pAttackRangeWeapon; } }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        this.pEnemy.SetIsHitAnimationEnabled(false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        this.pEnemy.SetIsHitAnimationEnabled(true);

        (this.pEnemy as Priterix.Enemy.ArcherGoblin).pAttackRangeWeapon.Hide();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnemy.pAnimator.Play(EnemyAnimationStates.ArcherGoblin.sAttackShoot, 0, 0.0f);

        (this.pEnemy as Priterix.Enemy.ArcherGoblin).pWeaponAnimator.Play(EnemyAnimationStates.ArcherGoblin.sWeaponShoot);

        (this.pEnemy as Priterix.Enemy.ArcherGoblin).pAttackRangeWeapon.Show();
        
        // This runs after the bow is shown and both animations have started, so the base setup
        // finds the weapon visible.
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
    }
}
