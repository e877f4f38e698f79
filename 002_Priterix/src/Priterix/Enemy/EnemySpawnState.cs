/*
 * Plays an enemy's spawn animation, or skips spawning when the enemy is not marked as spawned.
 * Enter checks pIsSpawned and pushes SpawnDone at once when it is false. Otherwise nothing in this
 * class ends the state, since Update is empty.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

namespace Priterix.Enemy
{
    public class EnemySpawnState : ZenraRen.State
    {
        EnemyBase enemy_;

        public override void InitializeState()
        {
            base.InitializeState();

            enemy_ = pGameObjectTransform.GetComponent<EnemyBase>();
        }

        // This is the notification handler, whenever someone calls PushNotificationToState
        // this will be called.
        public override void CheckNotification(object sender, params object[] notification_parameters)
        {
        }

        protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
        {
            enemy_.pAnimator.Play(EnemyAnimationStates.sSpawn, 0, 0f);
        }

        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            // The check runs in Enter, ahead of the animation call in BeforeFirstUpdate.
            if (!enemy_.pIsSpawned)
            {
                PushEvent((int)EnemyEvent.SpawnDone, null, null);
            }
        }

        protected override void Exit(int event_code, object sender, params object[] event_parameters)
        {

        }

        protected override void LateUpdate()
        {

        }

        protected override void Update()
        {

        }
    }
}
