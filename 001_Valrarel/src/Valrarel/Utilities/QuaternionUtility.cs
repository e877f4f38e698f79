/*
 * Rotation helpers: the rotations that mirror a sprite horizontally or vertically.
 */
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class QuaternionUtility
	{
		#region Methods
		/// <summary>
		/// A half turn around the y axis (mirrors left and right) when flip is set, no rotation otherwise
		/// </summary>
		public static Quaternion CreateHorizontalFlipQuaternion(bool flip)
		{
			return flip ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity;
		}

		/// <summary>
		/// A half turn around the x axis (mirrors up and down) when flip is set, no rotation otherwise
		/// </summary>
		public static Quaternion CreateVerticalFlipQuaternion(bool flip)
		{
			return flip ? Quaternion.Euler(180f, 0f, 0f) : Quaternion.identity;
		}
		#endregion
	}
}
