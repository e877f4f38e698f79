using UnityEngine;
using Priterix;
using Priterix.GameManager;

namespace Priterix.Enemy
{
	/// <summary>
	/// Dark shaman.
	/// </summary>
	public class DarkShaman : EnemyBase
	{
		#region variables

		// Dark Shaman의 시체는 Giant Stone Armor 임 (이걸 지정해 줘야 함)
		[SerializeField] private Priterix.Enemy.EnemyCharacterEnum corpse_enemy_enum_;

		// Valrarel 게임 오브젝트를 생성한다. Melsarix의 게임 오브젝트는 Altar와 게임 오브젝트, transform 을 공유하는 형태로 구현되어 있기 때문에
		// 그냥 이 방식으로 생성하면 문제가 발생한다. 반드시 Valrarel.Handle.InstantiatorHandle 을 이용해서 생성해야 한다.
		[SerializeField] private Valrarel.Handle.InstantiatorHandle m_minionPrefab;

		[SerializeField] public Priterix.RangeWeaponComponent m_attackRangeWeapon;
		[SerializeField] private float m_attack_delay_time;

		#endregion // variables


		#region properties

		public Priterix.Enemy.EnemyCharacterEnum pCorpseEnemyEnum { get { return corpse_enemy_enum_; } }
		public Valrarel.Handle.InstantiatorHandle minionPrefab { get { return m_minionPrefab; } }
		public Priterix.RangeWeaponComponent pAttackRangeWeapon { get { return m_attackRangeWeapon; } }
		public float pttackDelayTime { get { return m_attack_delay_time; } }
		#endregion // properties


		#region methods

		protected override void EnemyOnBecameVisible()
		{
			base.EnemyOnBecameVisible();
		}

		protected override void EnemyOnBecameInvisible()
		{
			base.EnemyOnBecameInvisible();
		}

		void OnAcquired_EventHandler(object sender, object parameter)
		{
			// DarkClaw에서 스폰됐다면 연출을 위해 상태 변화
			if(pBehaviourSymbols.CheckSymbol(EnemyBehaviourSymbolEnum.SkipEmptyAnimationState) == true)
			{
				// 현재는 SpawnState가 사용하지 않지만, 모션 변화가 있을 경우를 대비하여 넣어둔다.
				// 보스일 경우를 대비하여, 개별 애니메이션 상태를 사용한다.
				pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand);
			}
		}
		#endregion // methods
	}
}
////end of file
