// Stand-in for the Unity engine: ColorUtility's hex conversion of a Color.
using System;

namespace UnityEngine
{
	public static class ColorUtility
	{
		public static string ToHtmlStringRGBA(Color color)
		{
			Color32 c = color;
			return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
		}
	}
}
