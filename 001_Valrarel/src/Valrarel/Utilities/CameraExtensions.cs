/*
 * Camera helpers: the world area an orthographic camera sees.
 */
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class CameraExtensions
	{
		#region Methods
		/// <summary>
		/// The world rect the orthographic camera sees, centred on the camera
		/// </summary>
		public static Rect WorldRect(this Camera camera)
		{
			float height = 2f * camera.orthographicSize;
			return ((Vector2)camera.transform.position).FromCenterSize(new Vector2(height * camera.aspect, height));
		}
		#endregion
	}
}
