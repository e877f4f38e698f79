/*
 * Casts ground corruption at the target's current spot: at the first update it turns the
 * wizard-to-target vector into a world position, starts the attack animation and spawns one
 * corruption there. The HFSM moves on to Spawn End on event code 46.
 */
using UnityEngine;
using ZenraRen;

public class DarkWizardSpawnState : State
{
    private Priterix.Enemy.DarkWizard enemy_;
    private Vector3 player_vector_;
    private Vector3 corruption_position_;

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWizard>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        return;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        player_vector_ = enemy_.pEnemySenseComponent.GetSelectedTargetVector();
        // Relative vector plus the wizard's position: wizard at (2, 0, 0) and target vector (3, 1)
        // give (5, 1, 0). The spot is fixed at this moment and does not follow the target.
        corruption_position_ = player_vector_ + enemy_.transform.position;

        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sAttack, 0, 0f);
        enemy_.SpawnGroundCorruption(corruption_position_);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void LateUpdate()
    {
        return;
    }

    protected override void Update()
    {
        return;
    }
}
