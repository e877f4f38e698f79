/*
 * Before each render, writes pX and pY into the material's x_ and y_ floats, then draws the camera
 * image through that material.
 */
using UnityEngine;

namespace Valrarel.Materials
{
	public class CameraBoxPostEffect : MonoBehaviour
	{
		[SerializeField]
		Material material_;

		public float pX {get;set;}
		public float pY {get;set;}

		void OnPreRender()
		{
			material_.SetFloat("x_", pX);
			material_.SetFloat("y_", pY);
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			Graphics.Blit(source, destination, material_);
		}
	}
}
