/*
 * Runs one narrative sequence's life cycle. StartSequence parents the object under the entity
 * container and removes any runtime-supplied entity kinds from the configured list. It then
 * acquires both sets from the container and raises the started event with a SequenceStartParameter
 * for listeners such as the animation components. The FinishSequence overloads and AbortSequece
 * all funnel into one private method, which raises the matching event, releases the tracked active
 * entities, returns the object to the pool or destroys it, and then calls the finish callback.
 * pActiveEntities is created in StartSequence and filled by outside AddActiveEntity calls, so
 * StartSequence must come before those and before any finish.
 */
using System;
using System.Collections.Generic;
using Valrarel.Events;
using Valrarel.Pool;
using Priterix.Home;
using UnityEngine;
using Valrarel;
namespace Priterix.Narrative
{
	public class SequenceStartParameter
	{
		public SequenceStartParameter(List<EntityComponent> entities, List<EntityComponent> runtime_entities)
		{
			pEntities = entities;
			pRuntimeEntities = runtime_entities;
		}
		public List<EntityComponent> pEntities
		{
			get;
			private set;
		}
		public List<EntityComponent> pRuntimeEntities
		{
			get;
			private set;
		}
	}
	[LightComponent]
	public class SequenceComponent : MonoBehaviour
	{
		[SerializeField]
		private List<EntityEnum> entities_enum_;
		[SerializeField]
		[ValrarelEvent(typeof(SequenceComponent), "sender", typeof(SequenceStartParameter), "parameter")]
		private ValrarelEvent on_started_;
		[SerializeField]
		[ValrarelEvent(typeof(SequenceComponent), "sender")]
		private ValrarelEvent on_finishing_;
		[SerializeField]
		[ValrarelEvent(typeof(SequenceComponent), "sender")]
		private ValrarelEvent on_aborting_;

		public List<EntityEnum> pEntitiesEnum
		{
			get
			{
				return entities_enum_;
			}
		}

		public ValrarelEvent pOnStarted
		{
			get
			{
				return on_started_;
			}
		}

		private void RaiseOnStarted(List<EntityEnum> entities, List<EntityEnum> runtime_entities)
		{
			List<EntityComponent> acquired_entities = EntityContainerComponent.sSingleton.AcquireEntities(entities, this);
			// A null runtime list yields a null pRuntimeEntities rather than an empty list.
			List<EntityComponent> acquired_runtime_entities = runtime_entities == null ? 
				null : EntityContainerComponent.sSingleton.AcquireEntities(runtime_entities, this);
			on_started_.InvokeEvent(this, this, new SequenceStartParameter(acquired_entities, acquired_runtime_entities));
		}

		public ValrarelEvent pOnFinishing
		{
			get
			{
				return on_finishing_;
			}
		}

		private void RaiseOnFinishing()
		{
			on_finishing_.InvokeEvent(this, this);
		}

		public ValrarelEvent pOnAborting
		{
			get
			{
				return on_aborting_;
			}
		}

		private void RaiseOnAborting()
		{
			on_aborting_.InvokeEvent(this, this);
		}

		private List<EntityComponent> pActiveEntities
		{
			get;
			set;
		}

		private SequenceFinishedDelegate on_finished_;
		private bool is_finishing_;
		public void StartSequence(List<EntityEnum> runtime_additional_entities, SequenceFinishedDelegate on_finished)
		{
			pActiveEntities = new List<EntityComponent>();
			EntityContainerComponent container = EntityContainerComponent.sSingleton;
			transform.SetParent(container.transform);

			// Works on a copy, so removing runtime entities leaves the serialized list intact for
			// the next start.
			List<EntityEnum> entities = IValrarelClonableExtensions.CloneListNonRecursive(entities_enum_);
			if (runtime_additional_entities != null)
			{
				for (int en_idx = 0; en_idx < runtime_additional_entities.Count; ++en_idx)
				{
					EntityEnum runtime_entity = runtime_additional_entities[en_idx];
					// Runtime kinds are taken out of the base list so each is acquired only once,
					// in the runtime set. For example, configured [A, B] with runtime [B] acquires
					// [A] as pEntities and [B] as pRuntimeEntities. Remove drops only the first
					// match, so a kind configured twice still appears once.
					if (entities.Contains(runtime_entity))
					{
						entities.Remove(runtime_entity);
					}
				}
			}
			on_finished_ = on_finished;
			is_finishing_ = false;
			RaiseOnStarted(entities, runtime_additional_entities);
		}

		private void FinishSequence(bool assign_idles, bool call_on_finished, bool call_on_abort)
		{
			// Once teardown has begun, a second finish or abort, for example from two animation
			// events, does nothing.
			if (is_finishing_)
			{
				return;
			}
			is_finishing_ = true;
			if (call_on_finished)
			{
				RaiseOnFinishing();
			}
			if (call_on_abort)
			{
				RaiseOnAborting();
			}
			ReleaseEntities(assign_idles);

			// Pooled instances go back to the pool and all other instances are destroyed.
			if (GetComponent<PooledObjectComponent>() != null)
			{
				ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
			}
			else
			{
				Destroy(gameObject);
			}
			// The callback runs after release and teardown, and never runs on abort, which passes
			// call_on_finished as false.
			if (call_on_finished && on_finished_ != null)
			{
				on_finished_(this);
			}
		}
		public void FinishSequence(bool assign_idles)
		{
			FinishSequence(assign_idles, true, false);
		}
		public void AbortSequece()
		{
			FinishSequence(false, false, true);
		}
		public void FinishSequenceAndAssignIdleAnimations_EventHandler()
		{
			FinishSequence(true);
		}
		public void FinishSequenceWithoutIdles_EventHandler()
		{
			FinishSequence(false);
		}
		public void FinishSequence_EventHandler(object sender, object parameter)
		{
			FinishSequence(false);
		}
		
		public void AddActiveEntity(EntityComponent entity)
		{
			pActiveEntities.Add(entity);
		}
		public void RemoveActiveEntity(EntityComponent entity)
		{
			pActiveEntities.Remove(entity);
		}
		public void ReleaseEntities(bool assign_idles)
		{
			// Passes a copy, so later changes to pActiveEntities leave the list given to the
			// container unchanged.
			EntityContainerComponent.sSingleton.ReleaseEntities(IValrarelClonableExtensions.CloneListNonRecursive(pActiveEntities), true);
			if (assign_idles)
			{
				HomeManager.sSingleton.StartIdleSequences();		
			}
		}
		public void SetEntities(List<EntityEnum> entities)
		{
			entities_enum_ = entities;
		}
	}
}
