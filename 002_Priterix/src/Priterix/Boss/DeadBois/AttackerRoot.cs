/*
 * Short-lived attack root. On Start it records the enemy clock time and plays its attack
 * animation, then each frame it destroys its own GameObject once its serialized life duration has
 * passed. DisableWeaponCollision switches off the serialized circle weapon.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;
using Priterix.Weapon;


namespace Priterix.Boss.DeadBois{
	public static class AttackerRootAnimatorStates
	{
		public static int sAttack = Animator.StringToHash("Attack");
		public static int sAttackStart = Animator.StringToHash("AttackStart");
	}
	
	
	public class AttackerRoot : MonoBehaviour
	{

		private Animator animator_;
		private float duration_; 

		[SerializeField]
		private CircleWeaponComponent m_meleeWeapon;

		[SerializeField]
		float life_duration_;
		public float pLifeDuration {get{return life_duration_;}}
		
		void Awake()
		{
			animator_ = GetComponent<Animator>();
		}
		
		void Start()
		{
			Attacking();
		}
		
		void Attacking()
		{

			duration_ = Time.pEnemy.pTime;

			animator_.Play(AttackerRootAnimatorStates.sAttack);
		}
		
		// Update is called once per frame
		void Update ()
		{
			// With a start at 10.0 and life_duration_ 1.5, the root is destroyed on the first
			// frame at or after 11.5; a duration of zero or less destroys it on its first Update.
			if(Time.pEnemy.pTime-duration_>=life_duration_)
			{
				Destroy(gameObject);
			}
		}

		public void EnableWeaponCollision()
		{

		}

		public void DisableWeaponCollision()
		{
			m_meleeWeapon.DisableWeapon();
		}
		
	}
}
