/*
 * Shows an equipment icon: SetEquipment activates it and sizes it to its sprite, pointer enter and
 * exit shift it by hover_delta and back, and Hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class CharacterSelectEquipmentIndicator : MonoBehaviour
	{
		[SerializeField]
		private Image			icon_;

		[SerializeField]
		private Vector3			hover_delta			= new Vector3(0, 1, 0);

		private int				rank_;
		private DeprecatedEquipment.EquipmentAsset	equipment_;

		public void		SetEquipment(DeprecatedEquipment.EquipmentAsset asset, int rank)
		{
			gameObject.SetActive(true);

			equipment_ = asset;
			rank_ = rank;
			icon_.sprite = equipment_.GetEquipmentComponent().pIndicatorSprite;
			// Sizes the icon to the sprite's pixel rect, so a 32×32 sprite gives a 32×32 icon.
			icon_.rectTransform.sizeDelta = icon_.sprite.rect.size;
		}

		public void		OnPointerEnter()
		{
			if (isActiveAndEnabled)
			{
				RectTransform transform = icon_.rectTransform;

				// Shifts world position; OnPointerExit subtracts the same delta to restore it.
				transform.position += hover_delta;
			}
		}

		public void		OnPointerExit()
		{
			if (isActiveAndEnabled)
			{
				RectTransform	transform = icon_.rectTransform;

				transform.position -= hover_delta;
			}
		}

		public void		Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
