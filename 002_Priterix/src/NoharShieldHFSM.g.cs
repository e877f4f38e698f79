using UnityEngine;
using ZenraRen;

public class NoharShieldHFSM : HFSMComponent
{
	private NoharShieldDieState Die_562;

	protected override void Initialization()
	{
		Transform transform = base.transform;
		hfsm_ = new HFSM(transform);

		EmptyState root_state_ = new EmptyState();
		root_state_.InitializeStateBasics(transform, hfsm_, -1, "ROOT");

		root_state_.AddParallel();

		EmptyState wait_out_of_screen_state_ = new EmptyState();
		wait_out_of_screen_state_.InitializeStateBasics(transform, hfsm_, 224, "Wait Out of Screen");
		root_state_.AddChild(0, wait_out_of_screen_state_, false);

		EnemyInScreenState main_state_ = new EnemyInScreenState();
		main_state_.InitializeStateBasics(transform, hfsm_, 340, "Main");

		main_state_.AddParallel();
		root_state_.AddChild(0, main_state_, false);

		EmptyState behavior_state_ = new EmptyState();
		behavior_state_.InitializeStateBasics(transform, hfsm_, 535, "Behavior");
		main_state_.AddChild(0, behavior_state_, true);

		EnemyHitState hit_state_ = new EnemyHitState();
		hit_state_.InitializeStateBasics(transform, hfsm_, 536, "Hit");
		main_state_.AddChild(0, hit_state_, false);

		Die_562 = new NoharShieldDieState();
		Die_562.InitializeStateBasics(transform, hfsm_, 562, "Die");
		main_state_.AddChild(0, Die_562, false);

		RedoState redo_state_ = new RedoState();
		redo_state_.InitializeStateBasics(transform, hfsm_, 563, "Hit Redo");
		main_state_.AddChild(0, redo_state_, false);

		EmptyState initial_state_ = new EmptyState();
		initial_state_.InitializeStateBasics(transform, hfsm_, 1075, "Initial");
		root_state_.AddChild(0, initial_state_, true);

		wait_out_of_screen_state_.AddTransition(new TransitionComponent(hfsm_, wait_out_of_screen_state_, 33, null, main_state_));

		ICondition hit_condition_ = new EnemyHitCondition();
		hit_condition_.Initialize(transform, behavior_state_, hit_state_);
		behavior_state_.AddTransition(new TransitionComponent(hfsm_, behavior_state_, 94, null, hit_state_,
			hit_condition_
			));

		hit_state_.AddTransition(new TransitionComponent(hfsm_, hit_state_, 11, null, behavior_state_));
		behavior_state_.AddTransition(new TransitionComponent(hfsm_, behavior_state_, 17, null, Die_562));
		hit_state_.AddTransition(new TransitionComponent(hfsm_, hit_state_, 17, null, Die_562));
		hit_state_.AddTransition(new TransitionComponent(hfsm_, hit_state_, 94, null, redo_state_));
		redo_state_.AddTransition(new TransitionComponent(hfsm_, redo_state_, 94, null, hit_state_));
		initial_state_.AddTransition(new TransitionComponent(hfsm_, initial_state_, -1, null, wait_out_of_screen_state_));
		wait_out_of_screen_state_.AddTransition(new TransitionComponent(hfsm_, wait_out_of_screen_state_, 75, null, initial_state_));
		main_state_.AddTransition(new TransitionComponent(hfsm_, main_state_, 75, null, initial_state_));
		wait_out_of_screen_state_.AddTransition(new TransitionComponent(hfsm_, wait_out_of_screen_state_, 17, null, Die_562));

		root_state_.SetParentParallelIndex(null, 0);
		hfsm_.pRootState = root_state_;

		hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
	}

	void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
	{
		System.Type enemy_state_type_ = Die_562.GetType();
	}
}
