/*
 * Spider enemy that carries the web throw setup used by its throw state. The throw is initialized
 * together with the base components, hits add the common hit sound, and taking the spider from the
 * pool pushes ACTIVATE into its state machine.
 */
using UnityEngine;
using System;

using ZenraRen;
using Priterix;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Enemy;


namespace Priterix.Enemy {
    public class WebSpider : EnemyBase {
        [SerializeField]
        private Throw web_throw_;
        public bool is_spawned_;

        /// <summary>
        /// Read by WebThrowerSpiderThrowState for the throwable, the offset and the user data.
        /// </summary>
        public Throw pWebThrow {
            get {
                return web_throw_;
            }
        }

        private void Start() {
            // Copies pIsSpawned once at Start; later changes to pIsSpawned do not reach this
            // field.
            is_spawned_ = pIsSpawned;
        }

        protected override void InitializeComponentsEverytime() {
            base.InitializeComponentsEverytime();

            web_throw_.Initialize();
        }

        protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint) {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);

            pFMODEventHandler.CommonHit(damageEffect);
        }

        public void Pool_OnAcquired_EventHandler(System.Object sender, System.Object parameter) {
            pHFSM.PushEvent((int)Priterix_EventsEnum.ACTIVATE, null, null);
        }

        protected override void EnemyOnBecameVisible() {
            base.EnemyOnBecameVisible();
        }
        protected override void EnemyOnBecameInvisible() {
            base.EnemyOnBecameInvisible();
        }
    }
}
