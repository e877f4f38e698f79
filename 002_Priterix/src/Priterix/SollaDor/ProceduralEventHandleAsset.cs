using Valrarel.Handle;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Narrative;

namespace Priterix.SollaDor
{
	public class ProceduralEventHandleAsset : PrefabHandle
	{
		ProceduralEventBase						procedural_narrative_component_;


		public ProceduralEventHandleAsset ()
		{
			// NOTE: Narration's cannot be pooled b/c the State field would be reused. Might need to 
			// make this more brobust in the future but for now we will force this field.
			pAcquireFromPool 		= false;
		}

		//-------------------------------------------------------------------------------
		//
		// public
		//
		//-------------------------------------------------------------------------------
		public override GameObject ForceClonePrefab ()
		{
			GameObject cloned_go = base.ForceClonePrefab();
			if (cloned_go == null)
			{
				return null;
			}
			cloned_go.transform.SetParent(SollaDorComponent.sSingleton.transform);
			
			ProceduralEventBase 		narration 	= cloned_go.GetComponent<ProceduralEventBase>();
			narration.SetHandle(this);

			return cloned_go;
		}

		public ProceduralEventBase GetProceduralNarrativeComponent()
		{
			if (procedural_narrative_component_ == null)
			{
				procedural_narrative_component_ = GetLightPrefab().GetComponent<ProceduralEventBase>();
				procedural_narrative_component_.SetHandle(this);
			}

			return procedural_narrative_component_;
		}

		//-------------------------------------------------------------------------------
		//
		// private
		//
		//-------------------------------------------------------------------------------
		void OnEnable ()
		{
			procedural_narrative_component_ = null;
		}

		void OnDisable ()
		{
			procedural_narrative_component_ = null;
		}		
	}
}
