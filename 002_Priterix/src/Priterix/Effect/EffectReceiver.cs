/*
 * Keeps the effects currently acting on a game object, times them each frame, and tells registered
 * handlers when an effect starts, steps, ends or is rejected. Initialize must run before any other
 * call, because it builds the handler table and the effect lists. ApplyEffect checks the effect's
 * type and apply conditions, then either stores a timed effect or fires start and end at once for
 * an instant one. Update advances the timers and removes expired effects through RemoveEffect. A
 * valid flag, switched by the release and acquire handlers, pauses ticking and new applications.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;

namespace Priterix.Effect
{
	public class EffectReceiver : MonoBehaviour
	{
		[SerializeField]
		private TimeType time_type_;
		/// <summary>
		/// Effect kinds this receiver accepts; effects of any other kind are refused by ApplyEffect
		/// and ignored by handler registration.
		/// </summary>
		[SerializeField]
		private List<EffectEnum> applicable_effect_types_;
		private Dictionary<EffectEnum, List<IEffectHandler>> effect_handlers_;
		/// <summary>
		/// Conditions are grouped by effect class. A group applies to an effect when its type is
		/// the effect's class or a base class or interface of it.
		/// </summary>
		private List<Pair<System.Type, List<EffectApplyConditionDelegate>>> effect_apply_conditions_;
		/// <summary>
		/// applied_effects_, effect_apply_time_ and effect_latest_step_time_ are parallel lists, so
		/// entry i in each belongs to the same effect. Every add and remove must touch all three
		/// together.
		/// </summary>
		private List<IEffect> applied_effects_;
		private List<float> effect_apply_time_;
		private List<float> effect_latest_step_time_;
		private bool is_effect_receiver_valid;

		public List<IEffect> pAppliedEffects 
		{
			get
			{
				return this.applied_effects_;
			}
		}

		/// <summary>
		/// Gives each accepted type an empty handler list, so a later lookup by an accepted type
		/// always finds a list.
		/// </summary>
		public void Initialize ()
		{
			this.effect_handlers_ = new Dictionary<EffectEnum, List<IEffectHandler>> (this.applicable_effect_types_.Count);

			for (int i=0; i<this.applicable_effect_types_.Count; i++)
			{
				this.effect_handlers_.Add (this.applicable_effect_types_[i], new List<IEffectHandler> ());
			}

			this.effect_apply_conditions_ = new List<Pair<System.Type, List<EffectApplyConditionDelegate>>> ();
			this.applied_effects_ = new List<IEffect> ();
			this.effect_apply_time_ = new List<float> ();
			this.effect_latest_step_time_ = new List<float> ();

			this.is_effect_receiver_valid = true;
		}

		public void Initialize_EventHandler (object sender, object parameters)
		{
			this.Initialize ();
		}

		public void RegisterEffectHandler (EffectEnum effectType, IEffectHandler effecHandler)
		{
			if (!this.applicable_effect_types_.Contains (effectType))
				return;

			this.effect_handlers_[effectType].Add (effecHandler);
		}

		public void UnregisterEffectHandler (EffectEnum effect_type, IEffectHandler effect_handler)
		{
			if (!this.applicable_effect_types_.Contains (effect_type))
				return;

			this.effect_handlers_[effect_type].Remove (effect_handler);
		}

		/// <summary>
		/// Adds the check to the group for this exact type, or starts a new group. Types are
		/// compared by equality, so a subclass gets a group of its own.
		/// </summary>
		public void RegisterEffectApplyCondition (System.Type effect_type, EffectApplyConditionDelegate check)
		{
			Pair<System.Type, List<EffectApplyConditionDelegate>> pair = this.effect_apply_conditions_.Find ((item) => item.pPair1 == effect_type);

			if (pair != null)
			{
				pair.pPair2.Add (check);
			}
			else
			{
				this.effect_apply_conditions_.Add (new Pair<System.Type, List<EffectApplyConditionDelegate>>(effect_type, new List<EffectApplyConditionDelegate> () 
					{
						check
					}));
			}
		}

		public void UnregisterEffectApplyCondition (System.Type effect_type, EffectApplyConditionDelegate check)
		{
			Pair<System.Type, List<EffectApplyConditionDelegate>> pair = this.effect_apply_conditions_.Find ((item) => item.pPair1 == effect_type);

			pair.pPair2.Remove (check);

			if (pair.pPair2.Count == 0)
			{
				this.effect_apply_conditions_.Remove (pair);
			}
		}

		public bool ApplyEffectPackage (EffectAssetPackage package, EffectAdapterDelegate adapter)
		{
			return this.ApplyEffects (package.GetEffects (adapter, this), false);
		}

		/// <summary>
		/// Applies every effect even after one fails, and returns true only if all were applied.
		/// The call sits before &amp;&amp; so it is not skipped once the result turns false.
		/// </summary>
		public bool ApplyEffects (List<IEffect> effects, bool clone)
		{
			bool all_effects_applied = true;

			for (int i = 0; i < effects.Count; i++)
			{
				all_effects_applied = this.ApplyEffect (effects[i], clone) && all_effects_applied;
			}

			return all_effects_applied;
		}

        /// <summary>
        /// An accepted effect is tested against every matching condition. Failing any one sends it
        /// to the handlers' EffectCanceled and returns false. An effect of an unaccepted type
        /// returns false without reaching any handler.
        /// </summary>
        public bool ApplyEffect (IEffect effect, bool clone = false)
		{
			EffectEnum effect_type = effect.GetEffectType ();

			if (this.applicable_effect_types_.Contains (effect_type))
			{
				bool failed_condition = false;

				for (int i = 0; i < this.effect_apply_conditions_.Count; i++)
				{
					Pair<System.Type, List<EffectApplyConditionDelegate>> pair = this.effect_apply_conditions_[i];

					if (pair.pPair1.IsAssignableFrom(effect.GetType ()))
					{
						for (int j = 0; j < pair.pPair2.Count; j++)
						{
							if (!pair.pPair2[j](effect))
							{
								failed_condition = true;
							}
						}
					}
				}

				if (!failed_condition)
				{
					// Returns true even while the receiver is paused; in that state HandleEffect
					// ignores the effect.
					this.HandleEffect (effect, clone);

					return true;
				}
				else
				{
					this.CancelEffect (effect);

					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Handlers hear about the end before the effect is removed, so it is still in
		/// pAppliedEffects while they run. The same index is then removed from all three parallel
		/// lists.
		/// </summary>
		public void RemoveEffect (IEffect effect)
		{
			int effect_index = this.applied_effects_.IndexOf (effect);

			if (effect_index >= 0)
			{
				List<IEffectHandler> effectHandler = this.effect_handlers_[effect.GetEffectType()];

				for (int j = 0; j < effectHandler.Count; j++)
				{
					effectHandler[j].HandleEffectEnd (effect);
				}

				this.applied_effects_.RemoveAt (effect_index);
				this.effect_apply_time_.RemoveAt (effect_index);
				this.effect_latest_step_time_.RemoveAt (effect_index);
			}
			else
			{
				Debug.LogWarning ("The effect you are trying to remove from '" + LogUtility.GetComponentFullName (this) + "' doesn't exist!");
			}
		}

		public void RemoveEffects (System.Predicate<IEffect> effect_predicate)
		{
			// Matches are collected first, so RemoveEffect can shrink applied_effects_ without
			// disturbing this loop.
			List<IEffect> effects_to_remove = this.applied_effects_.FindAll (effect_predicate);

			while (effects_to_remove.Count > 0)
			{
				this.RemoveEffect (effects_to_remove[0]);
				effects_to_remove.RemoveAt (0);
			}
		}

		/// <summary>
		/// Clears the flag first, so Update stops and new effects are ignored. Each RemoveEffect
		/// call shrinks the list, so index 0 is always the next effect.
		/// </summary>
		public void OnRelease_RemoveAllEffects (object sender, object parameters)
		{
			this.is_effect_receiver_valid = false;

			while (this.applied_effects_.Count > 0)
			{
				this.RemoveEffect(this.applied_effects_[0]);
			}
		}

		public void OnAquired_EnableEffectReceiver (object sender, object parameters)
		{
			this.is_effect_receiver_valid = true;
		}

		public bool ContainsEffectType (EffectEnum effect_enum)
		{
			for (int i=0; i<this.applied_effects_.Count; i++)
			{
				if (this.applied_effects_[i].GetEffectType () == effect_enum)
					return true;
			}

			return false;
		}

		public List<IEffect> GetAppliedEffects (EffectEnum effect_enum)
		{
            return FindAppliedEffects((IEffect effect) => effect.GetEffectType() == effect_enum);
		}

        public List<IEffect> FindAppliedEffects (System.Predicate<IEffect> predicate)
        {
            List<IEffect> queried_effects = new List<IEffect>();

            for (int i = 0; i < this.applied_effects_.Count; i++)
            {
                if (predicate(this.applied_effects_[i]))
                {
                    queried_effects.Add(this.applied_effects_[i]);
                }
            }

            return queried_effects;
        }

        public IEffect FindFirstAppliedEffect (System.Predicate<IEffect> predicate)
        {
            for (int i = 0; i < this.applied_effects_.Count; i++)
            {
                if (predicate(this.applied_effects_[i]))
                {
                    return this.applied_effects_[i];
                }
            }

            return null;
        }

		// Update is called once per frame
		void Update ()
		{
			if (!this.is_effect_receiver_valid)
				return;

			for (int i = 0; i < this.applied_effects_.Count; ++i)
			{
				IEffect effect = this.applied_effects_[i];

				this.effect_apply_time_[i] += Time.GetTimeData(this.time_type_).pDeltaTime;
				this.effect_latest_step_time_[i] += Time.GetTimeData(this.time_type_).pDeltaTime;

				//Remove
				if (this.effect_apply_time_[i] >= effect.GetDuration())
				{
					// Removal shifts later entries down by one, so i steps back to revisit this
					// slot. Example: with duration 2 and 0.5 s frames, apply time reaches 2 on the
					// fourth frame and the effect is removed.
					this.RemoveEffect(this.applied_effects_[i]);
					i--;
				}
				else //Step update
				{
					float effect_step_time = this.applied_effects_[i].GetStepTime();

					// A negative step time turns step updates off. Example: with step time 0.5 and
					// 0.2 s frames, the third frame fires (0.6 ≥ 0.5), and the step timer then
					// restarts at 0, dropping the extra 0.1.
					if (effect_step_time >= 0)
					{
						if (this.effect_latest_step_time_[i] >= effect_step_time)
						{
							List<IEffectHandler> effectHandlers = this.effect_handlers_[effect.GetEffectType()];
							
							for (int j = 0; j < effectHandlers.Count; j++)
							{
								effectHandlers[j].HandleEffectUpdate(effect);
							}

							// A handler may release the receiver during its update, which empties
							// the lists; returning here avoids indexing entries that are gone.
							if (!this.is_effect_receiver_valid)
								return;

							this.effect_latest_step_time_[i] = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// An effect with positive duration is stored and timed. Zero or negative duration makes it
		/// instant: each handler gets start and end back to back, and nothing is stored.
		/// </summary>
		private void HandleEffect (IEffect effect, bool clone)
		{
			if (this.is_effect_receiver_valid)
			{
				EffectEnum effectEnum = effect.GetEffectType ();
				List<IEffectHandler> effectHandlers = this.effect_handlers_[effectEnum];
				
				if (effect.GetDuration() > 0)
				{
					// Cloning lets one effect object be applied to many receivers, each holding
					// its own copy. The effect must implement IValrarelClonable<IEffect>, or the
					// cast throws.
					if (clone)
						effect = ((IValrarelClonable<IEffect>)effect).Clone ();
					
					this.applied_effects_.Add (effect);
					this.effect_apply_time_.Add (0);
					this.effect_latest_step_time_.Add (0);
					
					for (int j = 0; j < effectHandlers.Count; j++)
					{
						effectHandlers[j].HandleEffectStart (effect);
                    }
				}
				else
				{
					for (int j = 0; j < effectHandlers.Count; j++)
					{
						effectHandlers[j].HandleEffectStart (effect);
						effectHandlers[j].HandleEffectEnd (effect);
					}
				}
			}
		}

		private void CancelEffect (IEffect effect)
		{
			EffectEnum effectEnum = effect.GetEffectType ();
			List<IEffectHandler> effectHandlers = this.effect_handlers_[effectEnum];
			
			for (int j = 0; j < effectHandlers.Count; j++)
			{
				effectHandlers[j].EffectCanceled (effect);
			}
		}
	}
}
