/*
 * Decides, once, whether the dark wizard starts a ritual or a normal spawn: at the first update it
 * plays the stand pose, then pushes RITUAL when the wizard's ritual flag is set and IDLE_COMPLETE
 * otherwise. The HFSM maps these to RitualState and to the Spawn state.
 */
using ZenraRen;
using UnityEngine;

public class CheckForRitualState : State
{
    protected Priterix.Enemy.DarkWizard pEnemy
    {
        get;
        private set;
    }

    public override void InitializeState()
    {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWizard>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Enter and Update do nothing; the whole decision is made here, before any Update.
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0.0f);

        if(pEnemy.pIsforRitual == true)
        {
            PushEvent( (int)Priterix_EventsEnum.RITUAL,
                this, null
                );
        }

        else
        {
            PushEvent((int)Priterix_EventsEnum.IDLE_COMPLETE,
                this, null
                );
        }

    }

    protected override void Update()
    {
        return;
    }
}
