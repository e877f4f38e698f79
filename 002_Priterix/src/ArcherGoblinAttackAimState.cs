/*
 * Holds the bow drawn while tracking the selected target. Each frame the goblin and its weapon
 * turn toward the target, and after a random aim time on the Enemy clock it pushes sFinished.
 * Leaving the screen pushes sIsOutOfScreen, and on exit the bow is hidden.
 */
using UnityEngine;

using Priterix.Effect;

using Valrarel;
using ZenraRen;
using Priterix.Enemy;

public class ArcherGoblinAttackAimState : State
{
    private Priterix.Enemy.ArcherGoblin enemy_;
    private float duration_;

    private float pEnteringTime { get; set; }

    public override void InitializeState()
    {
        base.InitializeState();

        this.enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Enemy.ArcherGoblin>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // Stamped from the Enemy clock, the same one Update reads, so the aim timer follows enemy
        // time rather than player time.
        this.pEnteringTime = Time.pEnemy.pTime;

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
        this.enemy_.pWeaponAnimator.Play(EnemyAnimationStates.ArcherGoblin.sWeaponAim);

        this.enemy_.StoreRandomAttackSpeedFactor();
        // With the default range, aiming lasts between 0.5 and 1.0 of enemy time.
        this.duration_ = this.enemy_.pAimDuration.GetRandomFloat();
    }

    protected override void Update()
    {
        Vector2 direction_vector = this.enemy_.pEnemySenseComponent.GetSelectedTargetVector().normalized;
        this.enemy_.pFaceDirectionComponent.SetDirection(direction_vector);
        // Facing and weapon direction are refreshed every frame so the aim follows a moving
        // target.
        this.enemy_.pAttackRangeWeapon.SetDirection(direction_vector);

        float time = Time.pEnemy.pTime; // NOTICE: TimeType Enemy를 사용한다.
        // NOTICE: 조준 타이머
        if (time - pEnteringTime >= duration_)
        {
            // Example: entering at 3.0 with duration 0.8 pushes sFinished from 3.8 on, repeated
            // each frame until the state is left.
            PushEvent(Transition.sFinished);
        }

        if (!this.enemy_.IsInScreen())
        {
            PushEvent(Transition.sIsOutOfScreen);
        }
    }

    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
