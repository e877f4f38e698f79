/*
 * Component of a breakable root. Its creation handler caches components, hands the HFSM to the
 * health component and hooks up damage popups. Its acquire handler restores health and pushes
 * RESPAWN. StartDying and Dead let other code start the dig-out death and destroy the object.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;


namespace Priterix.Boss.DeadBois{
	public static class HitableRootAnimatorStates
	{
		public static int sSpawn = Animator.StringToHash("Spawn");
		public static int sStand = Animator.StringToHash("Stand");
		public static int sDie = Animator.StringToHash("Die");
	}
	
	
	public class HitableRoot : MonoBehaviour
	{
        public Animator animator { get; private set; }

        private Transform m_transform;
        private MaterialPropertyBlockSetterComponent material_medium_;

		private HitableRootHFSM hitableRootHFSM;

		public void Initialize_OnCreated_EventHandler(object sender, object parameter)
		{
            animator = GetComponent<Animator>();

            m_transform = GetComponent<Transform>();
            material_medium_ = GetComponent<MaterialPropertyBlockSetterComponent>();
			
			Priterix.Effect.EffectReceiver effectReceiver = GetComponent<Priterix.Effect.EffectReceiver>();
			HealthComponent healthComponent = GetComponent<HealthComponent>();

            hitableRootHFSM = GetComponent<HitableRootHFSM>();
			// The HFSM is passed into the health component here, so it has to be fetched before
			// this call.
			healthComponent.Initialize_OnCreated(this, null, effectReceiver, hitableRootHFSM);
			healthComponent.OnHit += OnHitAndDie;
			healthComponent.OnDie += OnHitAndDie;

            // The HFSM is built last, after the health component holds it and before any
            // acquisition can push RESPAWN into it.
            hitableRootHFSM.InitializeHFSM();
        }
		
		public void Initialize_OnAcquired_EventHandler(object sender, object parameter)
		{
			HealthComponent healthComponent = GetComponent<HealthComponent>();
			// Health is reinitialized with 1 on every acquisition, before RESPAWN restarts the
			// state machine.
			healthComponent.Initialize(1f);

			hitableRootHFSM.PushEvent((int)DeadBoisNotificationsEnum.RESPAWN);

        }
		
		/// <summary>
		/// Subscribed to both OnHit and OnDie; either event shows the applied damage as a popup at
		/// the root's transform.
		/// </summary>
		private void OnHitAndDie(MonoBehaviour damagedComponent, Priterix.Effect.DamageEffect damageEffect, float applyedDamagePoint)
		{
			Priterix.UI.UIStaticDataContainer.sSingleton.ShowEnemyDamageNotificationText(applyedDamagePoint,damageEffect,m_transform);
		}


		/// <summary>
		/// The HFSM's only transition for this event starts from In Room, where it leads into the
		/// dig state.
		/// </summary>
		public void StartDying()
		{
			hitableRootHFSM.PushEvent ((int)DeadBoisNotificationsEnum.DIE_AFTER_ROOT_DIED);
		}


		//This function will destroy this root's gameObject, 
		//which basically means this root is really dead
		public void Dead()
		{
            Destroy(gameObject);
        }
		
	}
	
}
