/*
 * Prefab handle subtype with no members of its own, so all its behavior comes from PrefabHandle.
 */
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.CameraManager
{
	public class WeatherAsset : PrefabHandle
	{
		#region Constructors
		#endregion

		#region Methods
		#endregion
	}
}
