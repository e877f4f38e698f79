/*
 * Gathers a sequence's entities under this object and plays one state on its own Animator, so a
 * single clip drives them all together. Animation events on that clip end the sequence through the
 * two handlers, with or without idle assignment.
 */
using System.Collections.Generic;
using Valrarel;
using UnityEngine;
namespace Priterix.Narrative
{
	[RequireComponent(typeof(Animator))]
	public class AnimationCollectionComponent : MonoBehaviour
	{
		private Animator animator_;
		private SequenceComponent sequence_;
		public void Initialize(SequenceComponent sequence, List<EntityComponent> entities, string mecanim_state_name) {
			sequence_ = sequence;
			for (int en_idx = 0; en_idx < entities.Count; ++en_idx) {
				EntityComponent entity = entities[en_idx];
				entity.transform.SetParent(transform);
				entity.SetVisibility(true, true, false);
				
				Animator e_animator =  entity.GetAnimator();
				if (e_animator != null) {
					// Switched off so that only this object's Animator moves the entity.
					e_animator.enabled = false;
				}
			}
			
			animator_ = GetComponent<Animator>();
			animator_.enabled = true;
			// Rebind rebuilds the Animator's bindings after the new children were added under it.
			animator_.Rebind();
			animator_.Play(mecanim_state_name);
		}
		public void AnimationEnd_AssignIdles_EventHandler() {
			sequence_.FinishSequence(true);
		}
		public void AnimationEnd_NoAssign_EventHandler() {
			sequence_.FinishSequence(false);
		}
	}
}
