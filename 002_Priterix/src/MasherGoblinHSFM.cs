using UnityEngine;
using ZenraRen;

using System;
using Valrarel.Utilities;
using Priterix.Weapon;

public class MasherGoblinHSFM : HFSMComponent
{
	protected override void Initialization ()
	{
		var enemy_transform = this.transform;
		this.hfsm_ = new HFSM( enemy_transform );

		State _sm31226010;
		_sm31226010 = new EmptyState();
		_sm31226010.InitializeStateBasics( enemy_transform, this.hfsm_, -1, "ROOT" );
		_sm31226010.AddParallel();

		State _sm9879405;
		_sm9879405 = new EmptyState();
		_sm9879405.InitializeStateBasics( enemy_transform, this.hfsm_, 224, "Wait Out of Screen" );
		_sm31226010.AddChild( 0, _sm9879405, true );

		State _sm74859295;
		_sm74859295 = new EnemyInScreenState();
		_sm74859295.InitializeStateBasics( enemy_transform, this.hfsm_, 340, "Main" );
		_sm74859295.AddParallel();
		_sm31226010.AddChild( 0, _sm74859295 );

		State _sm30086220;
		_sm30086220 = new EmptyState();
		_sm30086220.InitializeStateBasics( enemy_transform, this.hfsm_, 535, "Behavior" );
		_sm30086220.AddParallel();
		_sm74859295.AddChild( 0, _sm30086220, true );

		State _sm33043319;
		_sm33043319 = new EnemyOutOfSenseState();
		_sm33043319.InitializeStateBasics( enemy_transform, this.hfsm_, 428, "Out of Sense" );
		_sm33043319.AddParallel();

		State _s9648478;
		_s9648478 = new EnemyStandState();
		_s9648478.InitializeStateBasics( enemy_transform, this.hfsm_, 430, "Stand" );
		_sm33043319.AddChild( 0, _s9648478 );

		State _sm26195484;
		_sm26195484 = new EnemyRandomMoveState();
		_sm26195484.InitializeStateBasics( enemy_transform, this.hfsm_, 431, "Random Move" );
		_sm33043319.AddChild( 0, _sm26195484, true );

		_sm30086220.AddChild( 0, _sm33043319, true );

		State _sm76881863;
		_sm76881863 = new EnemyInSenseState();
		_sm76881863.InitializeStateBasics( enemy_transform, this.hfsm_, 429, "In Sense" );
		_sm76881863.AddParallel();
		_sm30086220.AddChild( 0, _sm76881863 );

		State _s39323933;
		_s39323933 = new MasherGoblinAttackStartState();
		_s39323933.InitializeStateBasics( enemy_transform, this.hfsm_, 437, "Attack Start" );
		_sm76881863.AddChild( 0, _s39323933 );

		State _s89702251;
		_s89702251 = Attack_438 = new MasherGoblinAttackState();
		Attack_438.InitializeStateBasics( enemy_transform, this.hfsm_, 438, "Attack" );
		_sm76881863.AddChild( 0, _s89702251 );

		State _sm89954622;
		_sm89954622 = new EnemyOutOfReachState();
		_sm89954622.InitializeStateBasics( enemy_transform, this.hfsm_, 1184, "Out of Reach" );
		_sm89954622.AddParallel();

		State _s82355344;
		_s82355344 = new EnemyMoveToPlayerState();
		_s82355344.InitializeStateBasics( enemy_transform, this.hfsm_, 662, "Move To Player" );
		_sm89954622.AddChild( 0, _s82355344, true );

		_sm76881863.AddChild( 0, _sm89954622, true );

		State _s48163299;
		_s48163299 = Corpse_Throw_562 = new EnemyCorpseThrowState();
		Corpse_Throw_562.InitializeStateBasics( enemy_transform, this.hfsm_, 562, "Corpse Throw" );
		_sm74859295.AddChild( 0, _s48163299 );

		State _s26671244;
		_s26671244 = new EnemyDeadState();
		_s26671244.InitializeStateBasics( enemy_transform, this.hfsm_, 655, "Dead" );
		_sm74859295.AddChild( 0, _s26671244 );

		State _s34678174;
		_s34678174 = new HaltState();
		_s34678174.InitializeStateBasics( enemy_transform, this.hfsm_, 1185, "Halt State" );
		_sm74859295.AddChild( 0, _s34678174 );

		State _s71953760;
		_s71953760 = new EmptyState();
		_s71953760.InitializeStateBasics( enemy_transform, this.hfsm_, 1083, "Initial" );
		_sm31226010.AddChild( 0, _s71953760 );

		#region StateTransitions
		_s9648478.AddTransition( new TransitionComponent( this.hfsm_, _s9648478, 46, null, _sm26195484 ) );

		_sm26195484.AddTransition( new TransitionComponent( this.hfsm_, _sm26195484, 46, null, _s9648478 ) );

		_sm33043319.AddTransition( new TransitionComponent( this.hfsm_, _sm33043319, 35, null, _sm76881863 ) );

		_sm76881863.AddTransition( new TransitionComponent( this.hfsm_, _sm76881863, 36, null, _sm33043319 ) );

		_sm9879405.AddTransition( new TransitionComponent( this.hfsm_, _sm9879405, 33, null, _sm74859295 ) );

		_sm30086220.AddTransition( new TransitionComponent( this.hfsm_, _sm30086220, 17, null, _s48163299 ) );

		_s39323933.AddTransition( new TransitionComponent( this.hfsm_, _s39323933, 11, null, _s89702251 ) );

		_s89702251.AddTransition( new TransitionComponent( this.hfsm_, _s89702251, 11, null, _s82355344 ) );

		_s71953760.AddTransition( new TransitionComponent( this.hfsm_, _s71953760, - 1, null, _sm9879405 ) );

		_sm9879405.AddTransition( new TransitionComponent( this.hfsm_, _sm9879405, 75, null, _s71953760 ) );

		_sm74859295.AddTransition( new TransitionComponent( this.hfsm_, _sm74859295, 75, null, _s71953760 ) );

		_sm89954622.AddTransition( new TransitionComponent( this.hfsm_, _sm89954622, 46, null, _s39323933 ) );

		_sm9879405.AddTransition( new TransitionComponent( this.hfsm_, _sm9879405, 17, null, _s48163299 ) );

		_sm9879405.AddTransition( new TransitionComponent( this.hfsm_, _sm9879405, 132, null, _s34678174 ) );

		_s34678174.AddTransition( new TransitionComponent( this.hfsm_, _s34678174, 46, null, _sm30086220 ) );

		_s34678174.AddTransition( new TransitionComponent( this.hfsm_, _s34678174, 17, null, _s48163299 ) );

		_sm30086220.AddTransition( new TransitionComponent( this.hfsm_, _sm30086220, 132, null, _s34678174 ) );
		#endregion

		_sm31226010.SetParentParallelIndex( null, 0 );
		this.hfsm_.pRootState = _sm31226010;


		this.hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
	}

	#region Inspectable variables
	[SerializeField]	CircleWeaponComponent	Attack_pMeleeWeapon;
	[SerializeField]	bool					Attack_pDisableHit;
	[SerializeField]	float					Attack_pMoveStartSpeed;
	[SerializeField]	float					Attack_pMoveStopAcceleration;
	[SerializeField]	Animator				Attack_weapon_animator_;
	[SerializeField]	SpriteRenderer			Attack_sprite_renderer_;
	MasherGoblinAttackState Attack_438;
	EnemyCorpseThrowState Corpse_Throw_562;
	#endregion

	#region Editor Events
	private void hfsm_OnBeforeSettingHFSMState( HFSM hfsm )
	{
		{
			var _s89702251_type = typeof( MasherGoblinAttackState );

			ReflectionUtility.GetField( _s89702251_type, "pMeleeWeapon" ).SetValue( Attack_438, Attack_pMeleeWeapon );

			ReflectionUtility.GetField( _s89702251_type, "pDisableHit" ).SetValue( Attack_438, Attack_pDisableHit );

			ReflectionUtility.GetField( _s89702251_type, "pMoveStartSpeed" ).SetValue( Attack_438, Attack_pMoveStartSpeed );

			ReflectionUtility.GetField( _s89702251_type, "pMoveStopAcceleration" ).SetValue( Attack_438, Attack_pMoveStopAcceleration );

			ReflectionUtility.GetField( _s89702251_type, "weapon_animator_" ).SetValue( Attack_438, Attack_weapon_animator_ );

			ReflectionUtility.GetField( _s89702251_type, "sprite_renderer_" ).SetValue( Attack_438, Attack_sprite_renderer_ );
		}
	}
	#endregion

}
