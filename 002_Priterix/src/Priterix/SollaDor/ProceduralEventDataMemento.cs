/*
 * Saves a procedural event as two parts: a memento of its handle asset and a custom class memento
 * of the component's fields. Loading rebuilds the handle, acquires a new instance from it, and
 * restores the saved fields using that instance's ProceduralEventBase.
 */
using System;
using Valrarel.Data;
using Valrarel.Handle;

namespace Priterix.SollaDor
{
	[Serializable]
	public class ProceduralEventDataMemento : DataMementoBase
	{
		public DataMementoBase pProceduralNarrativeHandleMemento { get; private set; }
		public DataMementoBase pDataMemento { get; private set; }


		//-------------------------------------------------------------------------------
		//
		// private
		//
		//-------------------------------------------------------------------------------
		protected override bool TryGetValue (ref object target, bool callback)
		{
			// We want to load our narration 'Handle' memento and ask for 'Instance'.
			ProceduralEventHandleAsset 	handle 		= ToObject(pProceduralNarrativeHandleMemento, null, callback) as ProceduralEventHandleAsset;
			UnityEngine.GameObject 		narrative_go 	= handle.AcquireInstance(false);
			ProceduralEventBase 			narrative 		= narrative_go.GetComponent<ProceduralEventBase>();

			target = ToObject(pDataMemento, narrative, false);

			return true;
		}
		
		protected override void SetValue (object value, bool clone_values_if_possible, bool callback)
		{
			ProceduralEventBase	narrative 	= value as ProceduralEventBase;
			// The handle must already be set, because its memento is built from narrative.pHandle.
			pProceduralNarrativeHandleMemento 	= DataMementoBase.FromObject(narrative.pHandle, false, callback);
			pDataMemento 						= CustomClassDataMemento.CreateCustomClassDataMemento(value, false, false);
		}
	}
}
