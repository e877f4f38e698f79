/*
 * Before each render, passes the camera's orthographic size to the material, then draws the image
 * through it. It also runs in edit mode.
 */
using UnityEngine;

namespace Valrarel.Materials
{
	[ExecuteInEditMode]
	public class PixelPerfectPostEffect : MonoBehaviour 
	{
		[SerializeField]
		Camera camera_;
		[SerializeField]
		Material material_;

		void OnPreRender()
		{
			material_.SetFloat("camera_size_", camera_.orthographicSize);
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			// Point filtering on the source stops its pixels being blended when the material
			// samples it.
			source.filterMode = FilterMode.Point;
			Graphics.Blit(source, destination, material_);
		}
	}
}
