/*
 * First state of the tree: it hides the bow on every entry and otherwise does nothing, pushing no
 * event of its own. It is left through sInitialized, sIsCorpseThrow or sIsInScreen, which the HFSM
 * wires to In Screen, Corpse throw and Halt.
 */
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public class ArcherGoblinInitializeState : State
{
    private Priterix.Enemy.ArcherGoblin enemy_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Enemy.ArcherGoblin>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        this.enemy_.pAttackRangeWeapon.Hide();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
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
