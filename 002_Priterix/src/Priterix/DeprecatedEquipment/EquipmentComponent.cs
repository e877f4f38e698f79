/*
 * The component on a (deprecated) equipment prefab that EquipmentAsset hands out: the sprite its
 * indicator shows (CharacterSelectEquipmentIndicator).
 */
using UnityEngine;

namespace Priterix.DeprecatedEquipment
{
	public class EquipmentComponent : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private Sprite indicator_sprite_;

		#endregion

		#region Properties

		public Sprite pIndicatorSprite { get { return indicator_sprite_; } }

		#endregion
	}
}
