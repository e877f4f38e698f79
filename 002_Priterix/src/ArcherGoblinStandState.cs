/*
 * Archer goblin stand state: runs the base stand setup, then plays the aim clip on the weapon
 * animator; pEnemy must be an ArcherGoblin.
 */
using UnityEngine;

using ZenraRen;
using Priterix.Enemy;

public class ArcherGoblinStandState : EnemyStandState {

    public ArcherGoblinStandState()
        : base() {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
        ((ArcherGoblin)pEnemy).pWeaponAnimator.Play(EnemyAnimationStates.ArcherGoblin.sWeaponAim);

    }



}
