/*
 * Button-state effect for Image targets: it sets the target's position and color, and it swaps the
 * sprite only when modify_sprite_ is set. A Graphic that is not an Image makes the cast throw
 * InvalidCastException.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class ImageButtonTargetModifierAsset : ButtonUIControllerTargetModifierAsset
	{
		public bool modify_sprite_;
		public Sprite sprite_;
		public Color color_ = Color.white;
		public Vector3 position_modifier_ = Vector3.zero;

		public override void Modify(Graphic target, Vector3 default_pos, Vector3 default_scale, string text)
		{
			Image image = (Image)target;

			if (modify_sprite_)
			{
				image.sprite = sprite_;
			}

			// Offset from the default position, so repeated calls land in the same place: a
			// default of (10,0,0) plus a modifier of (0,5,0) gives (10,5,0).
			target.rectTransform.anchoredPosition3D = default_pos + position_modifier_;
			target.color = color_;
		}

		public override void Restore(Graphic target, Vector3 default_pos, Vector3 default_scale)
		{
			// nothing to do so far 
		}
	}
}
