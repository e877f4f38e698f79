/*
 * Tracks the roots during the root attack and signals the HFSM as they are destroyed: 105 for each
 * drop in the count, and 106 once none are left.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using UnityEngine;

public class DeadBoisRootAttackBehavior : State {

    #region FIELDS:
    private Priterix.Boss.DeadBois.DeadBois enemy_;
    private int root_count_;
    #endregion

    #region UNITY LIFECYCLE METHODS:
    
    public override void InitializeState () {
        base.InitializeState();
        this.enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Boss.DeadBois.DeadBois>();
    }
    
    protected override void Enter (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void Exit (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void Update () {
        // The count is taken fresh on every update from the objects tagged DeadBoisRoot.
        this.root_count_ = GameObject.FindGameObjectsWithTag("DeadBoisRoot").Length;

        if (this.root_count_ == 0) {
            PushEvent(106, null, new object[] { });
        }

        // Storing the new count makes 105 fire only once per drop. For example, with 3 hitable
        // roots, the count falling to 2 pushes 105 and stores 2. A fall from 1 to 0 pushes 106 and
        // then 105 in the same update.
        if (this.root_count_ < this.enemy_.GetHitableRootCount()) {
            PushEvent(105, null, new object[] { });
            this.enemy_.SetHitableRootCount(this.root_count_);
        }
    }
    
    protected override void LateUpdate () {

    }

    public override void CheckNotification (object sender, params object[] notification_parameters) {

    }
    #endregion
}
