/*
 * Animation helpers: the duration of an animation curve.
 */
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class MecanimUtility
	{
		#region Methods
		/// <summary>
		/// The time of the curve's last key (zero for a curve without keys)
		/// </summary>
		public static float GetCurveDuration(AnimationCurve curve)
		{
			if (curve == null || curve.length == 0)
			{
				return 0f;
			}

			return curve[curve.length - 1].time;
		}
		#endregion
	}
}
