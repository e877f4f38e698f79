/*
 * Tracks the boss's next attack number and how many destructible roots to place, and spawns those
 * roots around itself. Killing any root makes the others die and empties the tracked list. The
 * boss's own death finishes the level. Initialization publishes the instance through the static
 * singleton and resets both counters, so state code should read them only after it runs.
 */
using System.Collections.Generic;
using UnityEngine;

using Priterix.GameManager;
using Priterix.Weapon;

namespace Priterix.Boss.DeadBois
{
	public class DeadBois : Boss
	{
		/// <summary>
		/// Reset to 1 on every initialization; other code changes it only through the getter and
		/// setter below.
		/// </summary>
		private int next_attack_number_;
		private int hitable_root_count_;

		[SerializeField]
		public CircleWeaponComponent m_branchAttackMeleeWeapon;

		[SerializeField]
		public CircleWeaponComponent m_slideAttackMeleeWeapon;

		[SerializeField]
		private Valrarel.RangeValue m_moveAwayDuration;

		[SerializeField]
		private Valrarel.Handle.PrefabHandle m_hitableRootSpawningPrefab;

		[SerializeField]
		private Valrarel.Handle.PrefabHandle m_attackRootSpawningPrefab;

		private List<HitableRoot> hitable_roots_;

		public DeadBois()
		{
			hitable_roots_ = new List<HitableRoot>();
		}

		//// Properties ////
		public static DeadBois sSingleton { get; private set; }

		public int GetNextAttackNumber()
		{
			return next_attack_number_;
		}

		public void SetNextAttackNumber(int next_attack_number)
		{
			next_attack_number_ = next_attack_number;
		}

		public int GetHitableRootCount()
		{
			return hitable_root_count_;
		}		

		public void SetHitableRootCount(int hitable_root_count)
		{
			hitable_root_count_ = hitable_root_count;
		}

		public CircleWeaponComponent pBranchAttackMeleeWeapon { get { return m_branchAttackMeleeWeapon; } }
		public CircleWeaponComponent pSlideAttackMeleeWeapon { get { return m_slideAttackMeleeWeapon; } }
		public Valrarel.RangeValue pMoveAwayDuration { get { return m_moveAwayDuration; } }

		public Valrarel.Handle.PrefabHandle hitableRootSpawningPrefab { get { return m_hitableRootSpawningPrefab; } }
		public Valrarel.Handle.PrefabHandle attackRootSpawningPrefab { get { return m_attackRootSpawningPrefab; } }

		protected override void InitializeComponentsEverytime()
		{
			base.InitializeComponentsEverytime();

			// Reassigned on each initialization, so other code reaches the most recently
			// initialized instance.
			sSingleton = this;

			next_attack_number_ = 1;
			hitable_root_count_ = 4;
		}

		////// other //////
		public void SpawnHitableRoots()
		{
			var hitable_root_count = hitable_root_count_;

			var direction_list = new List<Vector3>()
			{
				Vector3.left, Vector3.right, Vector3.up, Vector3.down
			};

			GameObject hitable_root;

			var distance_offset = 5.0f;

			for (int i = 0; i < hitable_root_count; i++)
			{
				hitable_root = hitableRootSpawningPrefab.AcquireInstance();
				// Root i goes five units along direction i in the boss's local space; with no
				// rotation or scale, root 0 lands five units left of the boss.
				hitable_root.transform.position = transform.TransformPoint(direction_list[i] * distance_offset);

				hitable_roots_.Add(hitable_root.GetComponent<HitableRoot>());
			}
		}

		public void OneRootDied(HitableRoot root)
		{
			for(int i = 0; i < hitable_roots_.Count; i++)
			{
				// The root that died is skipped, so it is not told to die a second time.
				if(hitable_roots_[i] != root)
				{
					hitable_roots_[i].StartDying();
				}
			}

			// Clearing keeps a later call from killing the same roots again; the next spawn fills
			// the list afresh.
			hitable_roots_.Clear();
		}

		public override void EnteredDeadState()
		{
			base.EnteredDeadState();
			GameFlowInterface.Scenes.Playing.LevelFinished(ConstValues.SessionEndMessages.GetNotImplementedMessage(), false);
		}
	}
}
