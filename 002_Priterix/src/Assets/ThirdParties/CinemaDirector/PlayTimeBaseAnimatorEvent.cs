using UnityEngine;
using UnityEngine.Events;

using Valrarel.Utilities;
using Valrarel.FMOD;
using CinemaDirector;

namespace Assets.ThirdParties.CinemaDirector
{
	[CutsceneItem("Animator", "Play Time Base Mecanim Animation", CutsceneItemGenre.ActorItem, CutsceneItemGenre.MecanimItem)]
	class PlayTimeBaseAnimatorEvent : CinemaActorEvent
	{
		public const string kLogName = "PlayAnimatorEvent";
		
		/// <summary>
		/// The backup relative speed of the animator. It's unknown at this scope of code.
		/// So we need to handle more general solution that has more opinion towards time controller is needed.
		/// </summary>
		private float backup_speed_;
		
		public string StateName;
		
		[Range(0f, 1f)]
		[UnityEngine.SerializeField]
		private float normalized_time_;
		
		[UnityEngine.SerializeField]
		private float time_factor_ = 1f;
		
		public int Layer = -1;
		
		public PlayTimeBaseAnimatorEvent()
		{
		}
		
		public override void Trigger(GameObject actor)
		{
			var animator = actor.GetComponent<Animator>();
			var handler = actor.GetComponent<AnimatorTimeApplierComponent>();
			
			if(animator == null)
				return;
			
			try
			{
				//
				// Update the animator speed according to time factor.
				//
				if(handler != null)
				{
					backup_speed_ = handler.pRelativeSpeed;
					handler.pRelativeSpeed = time_factor_;
				}
				
				animator.Play(StateName, Layer, normalized_time_);
			}
			catch(System.Exception e)
			{
				LogUtility.Log(kLogName, "Error on playing animation state '" + StateName + "' on '" + actor.name + "'\nMessage: " + e.ToString(), LogTypeEnum.Error);
			}
		}

		public override void Reverse(GameObject Actor)
		{
			var animator = Actor.GetComponent<Animator>();
			var handler = Actor.GetComponent<AnimatorTimeApplierComponent>();
			
			if(animator == null)
				return;
			
			if(handler != null)
				handler.pRelativeSpeed = backup_speed_;
		}
	}
}
