/*
 * Plays the spawn animation on entry and, if the wizard is not marked as spawned, leaves at once
 * by pushing ANIMATION_COMPLETE at the first update. Otherwise it waits for an event raised
 * elsewhere; the HFSM leads from it to Behavior, Hit, Corpse Throw or Halt.
 */
using ZenraRen;
using UnityEngine;

namespace Priterix.Enemy
{
    class DarkWizardBeingSpawnState : State
    {
        private DarkWizard enemy_;

        public override void InitializeState()
        {
            base.InitializeState();

            enemy_ = pGameObjectTransform.GetComponent<DarkWizard>();
        }

        public override void CheckNotification(object sender, params object[] notification_parameters)
        {
            return;
        }

        protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
        {
            // The animation has already started in Enter; this check lets an unspawned wizard skip
            // waiting for it to end.
            if(enemy_.pIsSpawned == false)
            {
                PushEvent(
                    (int)Priterix_EventsEnum.ANIMATION_COMPLETE, null, null
                    );
            }
        }

        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            enemy_.pAnimator.Play(EnemyAnimationStates.sSpawn);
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
}
