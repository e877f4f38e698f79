/*
 * Keeps the camera, subtitle and director handles found on the actor pushed while cutscene time
 * lies inside this action, and pops them when time leaves it. Trigger, SetTime and ReverseEnd
 * push. End and ReverseTrigger pop as a finished run, and OnDisable pops as an abort. The
 * is_pushed_ flag turns repeated pushes or pops into no-ops. The handles cached on push are the
 * ones popped, in the same camera, subtitle, director order.
 */
using UnityEngine;

using CinemaDirector;
using Priterix.CameraManager;
using Priterix.Subtitle;
using Priterix.Director;
using Priterix.Utilities;




namespace Priterix.ThirdParties.CinemaDirector
{
	/// <summary>
	/// A null transition means the handle is pushed or popped at once; the mimic actions pick which
	/// extra camera calls surround the push and the pop.
	/// </summary>
	[System.Serializable]
	public class CameraHandlePushPopOptions
	{
		[SerializeField]
		private Valrarel.Handle.PrefabHandle push_transition_;
		
		[SerializeField]
		private MimicCameraAction on_push_mimic_action_;

		[SerializeField]
		private MimicCameraAction on_pop_mimic_action_;
		
		[SerializeField]
		private Valrarel.Handle.PrefabHandle time_finished_pop_transition_;
		
		[SerializeField]
		private Valrarel.Handle.PrefabHandle abort_pop_transition_;

		// Use C# property.
		public Valrarel.Handle.PrefabHandle pPushTransition
		{
			get { return push_transition_; }
		}

		public MimicCameraAction pOnPushMimicAction
		{
			get { return on_push_mimic_action_; }
		}

		public MimicCameraAction pOnPopMimicAction
		{
			get { return on_pop_mimic_action_; }
		}
		
		public Valrarel.Handle.PrefabHandle pTimeFinishedPopTransition
		{
			get { return time_finished_pop_transition_; }
		}

		public Valrarel.Handle.PrefabHandle pAbortPopTransiton
		{
			get { return abort_pop_transition_; }
		}
	}
	
	[CutsceneItem("Valrarel", "Set Control Handle", CutsceneItemGenre.ActorItem)]
	public class SetControlHandleCinemaActorAction : CinemaActorAction
	{
		[SerializeField]
		private CameraHandlePushPopOptions camera_options_;
		
		/// <summary>
		/// True once at least one handle was pushed; SetTime can run on many frames, and this flag
		/// keeps it from pushing again.
		/// </summary>
		private bool is_pushed_;
		
		/// <summary>
		/// These are set only by a successful push, so a component missing on the actor leaves its
		/// field unset and PopIt skips it.
		/// </summary>
		private CameraHandle camera_handle_;
		private SubtitleHandle subtitle_handle_;
		private DirectorHandle director_handle_;
		
		//
		// C# properties and methods.
		//
		
		public SetControlHandleCinemaActorAction()
		{
		}
		
		//
		// CinemaActorEvent interface.
		//
		
		public override void End(GameObject Actor)
		{
			// Reaching the end counts as a finished run, so the time-finished transition and the
			// pop-side mimic actions apply.
			PopIfNotPoped(true);
		}
		
		public override void Trigger(GameObject Actor)
		{
			PushIfNotPushed(Actor);
		}

		/// <summary>
		/// Reversing back past the end puts time inside the action again.
		/// </summary>
		public override void ReverseEnd(GameObject Actor)
		{
			// We need to push back control handle.
			PushIfNotPushed(Actor);
		}

		/// <summary>
		/// Reversing to before the start leaves the action, so it pops.
		/// </summary>
		public override void ReverseTrigger(GameObject Actor)
		{
			PopIfNotPoped(true);
		}
		
		public override void SetTime(GameObject Actor, float time, float deltaTime)
		{
			PushIfNotPushed(Actor);
		}
		
		private void PushIfNotPushed(GameObject actor)
		{
			if(is_pushed_ == false)
			{
				// The flag is built up with OR: it ends true if any of the three components
				// exists. With none, it stays false and the next call tries again.
				is_pushed_ = false;
				
				is_pushed_ |= PushIt<CameraHandle>(actor, PushCameraHandle);
				is_pushed_ |= PushIt<SubtitleHandle>(actor, PushSubtitleHandle);
				is_pushed_ |= PushIt<DirectorHandle>(actor, PushDirectorHandle);
			}
		}
		
		private void PopIfNotPoped(bool finished)
		{
			if(is_pushed_ == true)
			{
				PopIt<CameraHandle>(camera_handle_, finished, PopCameraHandle);
				PopIt<SubtitleHandle>(subtitle_handle_, finished, PopSubtitleHandle);
				PopIt<DirectorHandle>(director_handle_, finished, PopDirectorHandle);
				
				// Cleared so that a later End, ReverseTrigger or OnDisable does not pop again.
				is_pushed_ = false;
			}
		}
		
		protected void PopIt<T>(T handle, bool time_finished, System.Action<T, bool> pop_action)
		{
			// Cannot check null with "System.Object". Use "object".
			if(((object)handle) != null)
			{
				pop_action(handle, time_finished);
			}
		}
		
		/// <summary>
		/// Returns the push callback's result, or false when the actor has no component of type T.
		/// </summary>
		protected bool PushIt<T>(GameObject actor, System.Func<T, bool> push_action)
		{
			var handle = actor.GetComponent<T>();
			// The cast makes this a plain reference check, so Unity's own null test for destroyed
			// components is not used here.
			if(((object)handle) != null)
			{
				return push_action(handle);
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Order matters: the push-side mimic or black camera comes before the handle push, and
		/// PopMimicOrBlack runs only after it.
		/// </summary>
		private bool PushCameraHandle(CameraHandle handle)
		{
			//
			// For mimic camera on push.
			//
			if(this.camera_options_.pOnPushMimicAction == MimicCameraAction.PushMimic)
			{
				CinematicUtility.PushMimicCamera();
			}
			else if(this.camera_options_.pOnPushMimicAction == MimicCameraAction.PushBlack)
			{
				CinematicUtility.PushBlackCamera();
			}
			
			//
			// Transition or push immediately.
			//
			if(this.camera_options_.pPushTransition != null)
			{
				handle.PushWithTransition(this.camera_options_.pPushTransition);
			}
			else
			{
				handle.Push();
			}
			
			//
			// Pop mimic handle if rendering black mimic before pushing.
			//
			if(this.camera_options_.pOnPushMimicAction == MimicCameraAction.PopMimicOrBlack)
			{
				CinematicUtility.PopMimicOrBlackCamera();
			}

			// Cached so the pop reaches this same component.
			camera_handle_ = handle;
			
			return true;
		}
		
		/// <summary>
		/// Pop-side mimic actions run only on a finished run. Example: an abort with only the
		/// time-finished transition set falls through to a plain Pop.
		/// </summary>
		private void PopCameraHandle(CameraHandle handle, bool time_finished)
		{
			if(time_finished == true)
			{
				//
				// For mimic camera on pop.
				//
				if(this.camera_options_.pOnPopMimicAction == MimicCameraAction.PushMimic)
				{
					CinematicUtility.PushMimicCamera();
				}
				
				// The enum holds one value, so at most one of these two calls runs.
				if(this.camera_options_.pOnPopMimicAction == MimicCameraAction.PushBlack)
				{
					CinematicUtility.PushBlackCamera();
				}
			}

			//
			// Transition or pop immediately.
			//
			if(time_finished && this.camera_options_.pTimeFinishedPopTransition != null)
			{
				handle.PopAndTransition(this.camera_options_.pTimeFinishedPopTransition);
			}
			else if(!time_finished && this.camera_options_.pAbortPopTransiton != null)
			{
				handle.PopAndTransition(this.camera_options_.pAbortPopTransiton);
			}
			else
			{
				handle.Pop();
			}
			
			//
			// Pop mimic handle if rendering black mimic before popping.
			//
			if(time_finished && this.camera_options_.pOnPopMimicAction == MimicCameraAction.PopMimicOrBlack)
			{
				CinematicUtility.PopMimicOrBlackCamera();
			}
		}
		
		private bool PushSubtitleHandle(SubtitleHandle handle)
		{
			handle.Push();
			subtitle_handle_ = handle;
			return true;
		}

		/// <summary>
		/// time_finished is ignored; subtitles always pop the same way.
		/// </summary>
		private void PopSubtitleHandle(SubtitleHandle handle, bool time_finished)
		{
			handle.Pop();
		}
		
		private bool PushDirectorHandle(DirectorHandle handle)
		{
			handle.Push();
			director_handle_ = handle;
			return true;
		}
		
		/// <summary>
		/// time_finished is ignored here as well.
		/// </summary>
		private void PopDirectorHandle(DirectorHandle handle, bool time_finished)
		{
			handle.Pop();
		}
		
		private void OnDisable()
		{
			// Passes false, so an abort transition is used if one is set, and no pop-side mimic
			// action runs.
			PopIfNotPoped(false);
		}
	}
}
