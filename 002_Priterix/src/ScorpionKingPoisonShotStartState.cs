/*
 * Starts the poison shot wind-up through the shared attack-start base, with hits left enabled and
 * no facing updates in Update. If the boss already holds orbs, the state pushes the shot-end event
 * at once. Otherwise the animation's spawn signal creates one orb at each of the boss's orb
 * points, parents it to that point and records it in the boss's orb list.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix;

public class ScorpionKingPoisonShotStartState : EnemyAttackStartState
{
    const int POISON_SHOT_END = 83;

    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override bool pDisableHit { 
        get {
            return false;
        }
    }

    protected override bool pSetFaceDirectionInUpdate {
        get {
            return false;
        }
    }

    protected override int pAnimation {
        get {
            return Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sPoisonShotStart;
        }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        // The event is pushed before the base call, so base.BeforeFirstUpdate still runs on this
        // entry.
        if(enemy_.orbs_.Count > 0) {
            PushEvent(POISON_SHOT_END);
        }

        base.BeforeFirstUpdate(event_code, sender, event_parameters);
    }

    void SpawnOrbs() {
        for(int i = 0; i < enemy_.pPoisonOrbsPoint.Count; i++) {
            GameObject poison_orb = enemy_.pPoisonOrb.AcquireInstance();
            
            poison_orb.transform.position = enemy_.pPoisonOrbsPoint[i].transform.position;
            // Parenting makes the orb follow the transform of its point until it is removed.
            poison_orb.transform.SetParent(enemy_.pPoisonOrbsPoint[i].transform);

            enemy_.orbs_.Add(poison_orb);
        }
    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {
        Priterix_NotificationsEnum notify = (Priterix_NotificationsEnum)notification_parameters[0];
        switch(notify) {
            case Priterix_NotificationsEnum.ANIMATION_SPAWN:
               SpawnOrbs();
                break;
        }
    }
}
