/*
 * When a sequence starts, takes an instance of the configured prefab and parents it here. It then
 * hands the prefab the sequence's entities and state name. The prefab must carry an
 * AnimationCollectionComponent, which plays the state and later finishes the sequence.
 */
using System.Collections.Generic;
using Valrarel.Handle;
using UnityEngine;
namespace Priterix.Narrative
{
	[RequireComponent(typeof(SequenceComponent))]
	public class AnimationCollectionSequenceComponent : MonoBehaviour
	{
		[SerializeField]
		private PrefabHandle animation_collection_prefab_;
		[SerializeField]
		private string mecanim_state_name_;
		private SequenceComponent sequence_;
		private void Awake() {
			sequence_ = GetComponent<SequenceComponent>();
		}
		public void StartSequence_EventHandler(object sender, object parameters) {
			// The parameter must be a SequenceStartParameter, since any other type gives null
			// here.
			StartSequence((parameters as SequenceStartParameter).pEntities);	
		}
		private void StartSequence(List<EntityComponent> entities) {
			GameObject prefab_instance = animation_collection_prefab_.AcquireInstance(false);
			prefab_instance.transform.SetParent(transform);
			AnimationCollectionComponent animation_collection = prefab_instance.GetComponent<AnimationCollectionComponent>();
			animation_collection.Initialize(sequence_, entities, mecanim_state_name_);
		}
	}
}
