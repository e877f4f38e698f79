// The render order bands of the sprites: static setters take a band's sorting order, Y-based setters order the band by the sprite's height on screen.
using UnityEngine;

namespace Priterix
{
	public enum RenderOrderEnum
	{
		// Sorting layer "UnderObjects", drawn under every object.
		UNDER_Ground = 0,
		UNDER_GroundSplatHigh = 1,
		UNDER_EnemyCorpse = 2,

		// Sorting layer "default", the objects standing in the world.
		DEFAULT_Object3D = 10
	}

	public static class RenderOrderEnumExtensions
	{
		#region Constants

		// A static setter adds up to 29 * 100 + 100 to its band: the bands are this far apart.
		public const int kBandSize = 3000;

		// Sorting order units per world unit of height.
		public const int kOrderPerUnit = 100;

		#endregion

		#region Methods

		public static int GetSpriteOrderInt(this RenderOrderEnum render_order, GameObject game_object)
		{
			switch (render_order)
			{
				case RenderOrderEnum.UNDER_Ground:
				case RenderOrderEnum.UNDER_GroundSplatHigh:
				case RenderOrderEnum.UNDER_EnemyCorpse:
					return (int)render_order * kBandSize;
				case RenderOrderEnum.DEFAULT_Object3D:
					return 0;
				default:
					Debug.LogError("Render order " + render_order + " has no sorting order.", game_object);
					return 0;
			}
		}

		/// <summary>Lower sprites are drawn over higher ones.</summary>
		public static int GetRenderOrderBasedOnY(this RenderOrderEnum render_order, GameObject game_object, Vector3 position)
		{
			int order = GetSpriteOrderInt(render_order, game_object) + Mathf.RoundToInt(-position.y * kOrderPerUnit);
			if (order < short.MinValue || order > short.MaxValue)
			{
				Debug.LogWarning("Render order of '" + game_object.name + "' is out of the sorting order range.", game_object);
				order = Mathf.Clamp(order, short.MinValue, short.MaxValue);
			}
			return order;
		}

		#endregion
	}
}
