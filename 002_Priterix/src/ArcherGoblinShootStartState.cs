/*
 * Plays the shoot-start animations between aiming and shooting: the body keeps the aim pose while
 * the bow plays sWeaponShootStart. It has no timer and pushes nothing itself; the HFSM leaves it
 * on sAnimationEnd. Exit hides the bow, and Attack Shoot shows it again during its own setup.
 */
using UnityEngine;

using Priterix.Effect;

using Valrarel;
using ZenraRen;
using Priterix.Enemy;

public class ArcherGoblinShootStartState : State
{
    private Priterix.Enemy.ArcherGoblin enemy_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Enemy.ArcherGoblin>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        this.enemy_.SetIsHitAnimationEnabled(false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        this.enemy_.SetIsHitAnimationEnabled(true);
        this.enemy_.pAttackRangeWeapon.Hide();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.enemy_.pAnimator.Play(EnemyAnimationStates.ArcherGoblin.sAttackAim, 0, 0.0f);
        this.enemy_.pAttackRangeWeapon.Show();
        this.enemy_.pWeaponAnimator.Play(EnemyAnimationStates.ArcherGoblin.sWeaponShootStart);
    }

    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
