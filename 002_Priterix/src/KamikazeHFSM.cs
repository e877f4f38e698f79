using UnityEngine;
using ZenraRen;

public class KamikazeHFSM : HFSMComponent
{
	protected override void Initialization ()
	{
		var enemy_transform = this.transform;
		this.hfsm_ = new HFSM( enemy_transform );

		State _sm51134492;
		_sm51134492 = new EmptyState();
		_sm51134492.pIsLogEnabled = false;
		_sm51134492.InitializeStateBasics( enemy_transform, this.hfsm_, -1, "ROOT" );
		_sm51134492.AddParallel();

		State _s9879405;
		_s9879405 = new EmptyState();
		_s9879405.InitializeStateBasics( enemy_transform, this.hfsm_, 224, "Wait Out of Screen" );
		_sm51134492.AddChild( 0, _s9879405 );

		State _sm74859295;
		_sm74859295 = new EnemyInScreenState();
		_sm74859295.InitializeStateBasics( enemy_transform, this.hfsm_, 340, "Main" );
		_sm74859295.AddParallel();

		State _sm30086220;
		_sm30086220 = new EmptyState();
		_sm30086220.InitializeStateBasics( enemy_transform, this.hfsm_, 535, "Behavior" );
		_sm30086220.AddParallel();

		State _sm33043319;
		_sm33043319 = new EnemyOutOfSenseState();
		_sm33043319.InitializeStateBasics( enemy_transform, this.hfsm_, 428, "Out of Sense" );
		_sm33043319.AddParallel();

		State _s9648478;
		_s9648478 = new EnemyStandState();
		_s9648478.InitializeStateBasics( enemy_transform, this.hfsm_, 430, "Stand" );
		_sm33043319.AddChild( 0, _s9648478, true );

		_sm30086220.AddChild( 0, _sm33043319, true );

		State _sm84355175;
		_sm84355175 = new EnemyInSenseState();
		_sm84355175.InitializeStateBasics( enemy_transform, this.hfsm_, 429, "In Sense" );
		_sm84355175.AddParallel();

		State _s10628629;
		_s10628629 = new EnemyMoveToPlayerState();
		_s10628629.InitializeStateBasics( enemy_transform, this.hfsm_, 662, "Move To Player" );
		_sm84355175.AddChild( 0, _s10628629 );

		State _s54400877;
		_s54400877 = new EnemyStandState();
		_s54400877.InitializeStateBasics( enemy_transform, this.hfsm_, 691, "Spawning" );
		_sm84355175.AddChild( 0, _s54400877, true );

		State _s78415810;
		_s78415810 = new KamikazeWakeUpState();
		_s78415810.InitializeStateBasics( enemy_transform, this.hfsm_, 708, "Wake Up" );
		_sm84355175.AddChild( 0, _s78415810 );

		_sm30086220.AddChild( 0, _sm84355175 );

		State _s42296621;
		_s42296621 = new KamikazeAttackStartState();
		_s42296621.InitializeStateBasics( enemy_transform, this.hfsm_, 437, "Attack Start" );
		_sm30086220.AddChild( 0, _s42296621 );

		State _s83112982;
		_s83112982 = new KamikazeAttackState();
		_s83112982.InitializeStateBasics( enemy_transform, this.hfsm_, 438, "Attack" );
		_sm30086220.AddChild( 0, _s83112982 );

		State _s8359168;
		_s8359168 = new KamikazeAttackLoopState();
		_s8359168.InitializeStateBasics( enemy_transform, this.hfsm_, 709, "Attack Loop" );
		_sm30086220.AddChild( 0, _s8359168 );

		_sm74859295.AddChild( 0, _sm30086220, true );

		State _s21226206;
		_s21226206 = new EnemyHitState();
		_s21226206.InitializeStateBasics( enemy_transform, this.hfsm_, 536, "Hit" );
		_sm74859295.AddChild( 0, _s21226206 );

		State _s32186003;
		_s32186003 = new EnemyDieState();
		_s32186003.InitializeStateBasics( enemy_transform, this.hfsm_, 562, "Die" );
		_sm74859295.AddChild( 0, _s32186003 );

		State _s26671244;
		_s26671244 = new EnemyDeadState();
		_s26671244.InitializeStateBasics( enemy_transform, this.hfsm_, 655, "Dead" );
		_sm74859295.AddChild( 0, _s26671244 );

		_sm51134492.AddChild( 0, _sm74859295, false );

		State _s99084591;
		_s99084591 = new EmptyState();
		_s99084591.InitializeStateBasics( enemy_transform, this.hfsm_, 1082, "Initail" );
		_sm51134492.AddChild( 0, _s99084591, true );

		#region StateTransitions
		_sm84355175.AddTransition( new TransitionComponent( this.hfsm_, _sm84355175, 36, null, _sm33043319 ) );

		_s9879405.AddTransition( new TransitionComponent( this.hfsm_, _s9879405, 33, null, _sm74859295 ) );

		_s32186003.AddTransition( new TransitionComponent( this.hfsm_, _s32186003, 11, null, _s26671244 ) );

		_s10628629.AddTransition( new TransitionComponent( this.hfsm_, _s10628629, 46, null, _s42296621 ) );

		_s83112982.AddTransition( new TransitionComponent( this.hfsm_, _s83112982, 11, null, _s32186003 ) );

		_s21226206.AddTransition( new TransitionComponent( this.hfsm_, _s21226206, 11, null, _s42296621 ) );

		_sm33043319.AddTransition( new TransitionComponent( this.hfsm_, _sm33043319, 35, null, _sm84355175 ) );

		_sm84355175.AddTransition( new TransitionComponent( this.hfsm_, _sm84355175, 94, null, _s21226206 ) );

		_s54400877.AddTransition( new TransitionComponent( this.hfsm_, _s54400877, 46, null, _s78415810 ) );

		_s78415810.AddTransition( new TransitionComponent( this.hfsm_, _s78415810, 11, null, _s10628629 ) );

		_s42296621.AddTransition( new TransitionComponent( this.hfsm_, _s42296621, 11, null, _s8359168 ) );

		_s8359168.AddTransition( new TransitionComponent( this.hfsm_, _s8359168, 11, null, _s83112982 ) );

		_s99084591.AddTransition( new TransitionComponent( this.hfsm_, _s99084591, -1, null, _s9879405 ) );

		_s9879405.AddTransition( new TransitionComponent( this.hfsm_, _s9879405, 75, null, _s99084591 ) );

		_sm74859295.AddTransition( new TransitionComponent( this.hfsm_, _sm74859295, 75, null, _s99084591 ) );
		#endregion

		_sm51134492.SetParentParallelIndex( null, 0 );
		this.hfsm_.pRootState = _sm51134492;
	}

}
