/*
 * Transition state for the ice slipper that only restarts the slip-to-flip stand animation on its
 * first update. It has no update logic and pushes no events, so it never triggers its own exit.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Enemy;


public class IceSlipperSlipToFlipState : State
{
    protected IceSlipper pEnemy { get; private set; }

    public override void InitializeState()
    {
        base.InitializeState();

        // Cached here because BeforeFirstUpdate needs the IceSlipper; if the component is missing,
        // that call throws.
        pEnemy = pGameObjectTransform.GetComponent<IceSlipper>();

    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Layer 0 at normalized time 0, so every entry plays the clip from its start.
        pEnemy.pAnimator.Play(EnemyAnimationStates.IceSlipper.sSlipToFlipStand, 0, 0.0f);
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
