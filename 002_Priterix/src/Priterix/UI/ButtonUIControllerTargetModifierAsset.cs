/*
 * Base asset for a button state's effect on one target: Modify applies it from the original
 * position and scale, and Restore runs when the state is left.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public abstract class ButtonUIControllerTargetModifierAsset : ScriptableObject
	{
		public abstract void Modify(Graphic target, Vector3 default_pos, Vector3 default_scale, string text);

		public abstract void Restore(Graphic target, Vector3 default_pos, Vector3 default_scale);
	}
}
