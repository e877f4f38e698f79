// Stand-in for the image-effect plug-ins the camera uses (Unity Standard Assets' ScreenOverlay, Amplify Color): nothing is drawn; they hold their settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ScreenOverlay : MonoBehaviour
	{
		public float intensity = 1.0f;
	}
}

public class AmplifyColorEffect : MonoBehaviour
{
	public Texture LutTexture;
}
