// Stand-in for the Unity engine: LayerMask and the project's layer-name table (the engine's built-in layers, then the game's layers from index 8).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Index = layer number; the game's own layers follow the built-in ones in a fixed order.
		private static readonly string[] sLayerNames = BuildLayerNames();

		private int m_Mask;

		private static string[] BuildLayerNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = string.Empty;
			}
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			string[] game_layers = { "PlayerMovementController", "PlayerHitable", "EnemyHitable", "OtherHitable", "ObstacleHigh", "ObstacleLow" };
			for (int i = 0; i < game_layers.Length; i++)
			{
				names[8 + i] = game_layers[i];
			}
			return names;
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			return Array.IndexOf(sLayerNames, layerName);
		}

		public override string ToString() { return m_Mask.ToString(); }
	}
}
