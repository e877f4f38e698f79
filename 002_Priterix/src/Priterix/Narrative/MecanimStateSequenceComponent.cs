/*
 * When a sequence starts, walks the configured entity/state pairs and finds the matching started
 * entity for each. It plays that state on the entity's Animator, or hides the entity when the
 * state name is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
namespace Priterix.Narrative
{
	[RequireComponent(typeof(SequenceComponent))]
	public class MecanimStateSequenceComponent : MonoBehaviour
	{
		[SerializeField]
		private string mecanim_state_name_;
		[SerializeField]
		private List<EntityEnumMecanimStatePair> mecanim_states_;
		

		public void StartSequence_EventHandler(object sender, object parameter)
		{
			List<EntityComponent> entities = (parameter as SequenceStartParameter).pEntities;
			StartSequence(entities);
		}
		private void StartSequence(List<EntityComponent> entities)
		{
			for (int state_idx = 0; state_idx < mecanim_states_.Count; ++state_idx)
			{
				EntityEnum entity_enum = mecanim_states_[state_idx].pPair1;
				// Each listed entity must be among the started entities, because Find gives null
				// otherwise.
				EntityComponent current_entity = entities.Find(delegate(EntityComponent entity){
					return entity.pEntityEnum == entity_enum;
				});
				
				string state = mecanim_states_[state_idx].pPair2;
				// An empty state means the entity should stay hidden for this sequence rather than
				// animate.
				if (string.IsNullOrEmpty(state))
				{
					current_entity.SetVisibility(false, false, false);
					continue;
				}

				Animator entity_animator = current_entity.GetAnimator();
				entity_animator.Play(state);
			}
		}
	}
}
