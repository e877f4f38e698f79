/*
 * One directional link from a UIElement to a neighbour; direction_ is recomputed unless
 * manual_direction_ is set.
 */
using UnityEngine;
using System;

namespace Priterix.UI
{
	[Serializable]
	public class UINavigationData
	{
		public UIElement target_;
		public bool manual_direction_;
		public Vector2 direction_;
	}
}
