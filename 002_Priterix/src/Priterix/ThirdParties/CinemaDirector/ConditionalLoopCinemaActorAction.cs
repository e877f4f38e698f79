using UnityEngine;

using System;
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
	/// <summary>
	/// A special action of looping. At the end of an action cycle.
	/// The cycle goes back to start if loop condition is met.
	/// </summary>
	[CutsceneItem("Valrarel", "Conditional loop", CutsceneItemGenre.ActorItem)]
	public class ConditionalLoopCinemaActorAction : CinemaActorAction
	{
		#if UNITY_EDITOR
		#pragma warning disable 0414
		[UnityEngine.SerializeField]
		private bool condition_;
		#pragma warning restore 0414
		#else
		[UnityEngine.SerializeField]
		private bool condition_;
		#endif
		
		private Action on_loop_finished_;
		
		public ConditionalLoopCinemaActorAction()
		{
		}
		
		public override void End(GameObject Actor)
		{
			CheckLoop(float.MaxValue);
		}

		public override void Trigger(GameObject Actor)
		{
			// Do nothing.
			// Never pause when enter!
		}
		
		public override void UpdateTime(GameObject Actor, float time, float deltaTime)
		{
			CheckLoop(time);
		}

		public void SetCondition(bool value)
		{
			condition_ = value;
		}

		public void SetOnFinish(Action on_loop_finished)
		{
			on_loop_finished_ = on_loop_finished;
		}
		
		private void CheckLoop(float time)
		{
			if(time >= EndTime)
			{
				if(!condition_)
				{
					Cutscene.Pause();
					RaiseOnLoopFinished();
				}
				else
				{
					Cutscene.SetRunningTime(Firetime);
				}
			}
		}

		private void RaiseOnLoopFinished()
		{
			if(on_loop_finished_ != null) { on_loop_finished_(); }
		}
	}
}
