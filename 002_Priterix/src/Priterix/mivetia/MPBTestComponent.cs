/*
 * Sets shader blink values on a sprite through a MaterialPropertyBlock rather than through its
 * material. Awake sets the blink color to red with factor 0. Each time the object is about to be
 * rendered by a camera, the factor is set to 1 and the block is applied again.
 */
using UnityEngine;

namespace Priterix.mivetia {
	public class MPBTestComponent : MonoBehaviour
	{
		[SerializeField] private SpriteRenderer renderer_;
		[SerializeField] private AnimationCurve curve_;

		private MaterialPropertyBlock property_block_;
		private float timer_;
		private const string kStrokeColor = "stroke_color_";
		private const string kStrokePixelSize = "stroke_pixel_size_";
		private const string kMainTextureName = "_MainTex";

		private const string kBlinkColorName = "blink_color_";
		private const string kBlinkFactorName = "blink_factor_";

		private void Awake()
		{
			Initialize();
		}

		public void Initialize()
		{
			property_block_ = new MaterialPropertyBlock();

			property_block_.SetColor(kBlinkColorName, Color.red);
			property_block_.SetFloat(kBlinkFactorName, 0.0f);


			// renderer_ and its sprite must be assigned before Awake, since both are dereferenced
			// here.
			property_block_.SetTexture(kMainTextureName, renderer_.sprite.texture);
			renderer_.SetPropertyBlock(property_block_);
		}

		public void OnWillRenderObject()
		{
			property_block_.SetColor(kBlinkColorName, Color.red);
			property_block_.SetFloat(kBlinkFactorName, 1.0f);

			property_block_.SetTexture(kMainTextureName, renderer_.sprite.texture);
			renderer_.SetPropertyBlock(property_block_);
		}
	}
}
