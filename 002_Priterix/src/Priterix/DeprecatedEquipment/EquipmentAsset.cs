/*
 * Handle of a (deprecated) equipment prefab; its EquipmentComponent, read from the light prefab
 * once and kept, gives the indicator icon shown on the character select screen.
 */
using Valrarel.Handle;

namespace Priterix.DeprecatedEquipment
{
	public class EquipmentAsset : PrefabHandle
	{
		#region Fields

		private EquipmentComponent equipment_component_;

		#endregion

		#region Constructors

		public EquipmentAsset()
		{
			pAcquireFromPool = false;
		}

		#endregion

		#region Methods

		public EquipmentComponent GetEquipmentComponent()
		{
			if (equipment_component_ == null)
			{
				equipment_component_ = GetLightPrefab().GetComponent<EquipmentComponent>();
			}
			return equipment_component_;
		}

		#endregion
	}
}
