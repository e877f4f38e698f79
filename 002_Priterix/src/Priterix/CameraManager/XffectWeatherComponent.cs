/*
 * Every frame, in edit mode too, resizes an effect layer's box to the main eye's view. Height is
 * twice the eye size and width is that height times 16:9, so size 5 gives a box 10 high and about
 * 17.8 wide, with depth unchanged.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
	[ExecuteInEditMode, RequireComponent(typeof(Xft.XffectComponent))]
	public class XffectWeatherComponent : MonoBehaviour
	{
		[SerializeField]
		private Xft.EffectLayer layer_;

		private void Update()
		{
			if (layer_ != null)
			{
				CameraManagerComponent camera_manager = CameraManagerComponent.sSingleton;
				float camera_height = camera_manager.GetMainEyeSize();
				Vector3 layer_size = layer_.BoxSize;
				layer_size.y = camera_height * 2;
				layer_size.x = RenderOutputManager.kDefaultAspectRatio * layer_size.y;
				layer_.BoxSize = layer_size;
			}
		}

		public XffectWeatherComponent()
		{
		}
	}
}
