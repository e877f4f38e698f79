/*
 * Decision point for the Nohar. On update it pushes either RAY_ATTACK or MELEE_ATTACK. The first
 * visit always gives melee; after that, ray is chosen when TryChance succeeds with ray_probality_.
 */
using UnityEngine;
using Priterix.Enemy;
using Valrarel.Utilities;
using ZenraRen;

public class NoharBehaviorChooseState : State
{

	Nohar enemy_;
	float behavior_choose_;

	[ExposeField]
	float ray_probality_;

	public NoharBehaviorChooseState(){}

	public override void InitializeState ()
	{
		base.InitializeState ();
		enemy_ = pGameObjectTransform.GetComponent<Nohar>();
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		behavior_choose_ = UnityEngine.Random.Range (0.0f,1.0f);
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void LateUpdate ()
	{
	}
	
	protected override void Update ()
	{
		// is_first_time_ lives on the Nohar, so clearing it here sends every later visit to this
		// state through the random choice.
		if (!enemy_.is_first_time_) 
		{
			// Every failed chance falls back to melee, so there is no third outcome.
			if(RandomUtility.TryChance(ray_probality_))
			{
				PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR1);
			}
			else
			{
				PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2);
			}
		}
		else
		{
			enemy_.is_first_time_ = false;
			PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2);
		}
	}

}
