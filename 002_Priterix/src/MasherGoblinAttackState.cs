using Priterix.Enemy;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Utilities;
using UnityEngine;
using ZenraRen;
using Priterix.CameraManager;

public class MasherGoblinAttackState : EnemyAttackMeleeState
{
	[ExposeField] Animator weapon_animator_;
	[ExposeField] SpriteRenderer sprite_renderer_;

	public override void InitializeState()
	{
		base.InitializeState();

		this.push_speed_stat_ = this.pEnemy.pStatsComponent.FindStat(StatEnum.PrimaryAttackPushSpeed);
	}

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
		base.Enter(event_code, sender, event_parameters);

		this.sprite_renderer_.enabled = true;
	}

	protected override void Exit( int event_code, object sender, params object[] event_parameters )
	{
		base.Exit( event_code, sender, event_parameters );

		this.sprite_renderer_.enabled = false;
	}

	protected override void MeleeWeaponEnable()
	{
		var direction = this.pEnemy.pFaceDirectionComponent.pDirectionVector;

		this.pMeleeWeapon.SetDirection( direction );

		this.pMeleeWeapon.EnableWeapon
		(
			EffectUtility.CommonEffectAdapter
			(
				new DamageEffectDynamicData( this.pEnemy, this.damage_stat_, direction: direction ),
				new PushEffectDynamicData( direction, this.push_speed_stat_.GetValue() ),
				null
			)
		);

		this.weapon_animator_.Play( EnemyAnimationStates.MasherGoblin.sWeaponAttack, 0, 0.0f );

		CameraShakeComponent.sSingleton.AttackShake( CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2.0f );
	}
}
