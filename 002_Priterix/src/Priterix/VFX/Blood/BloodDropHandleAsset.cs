namespace Priterix.VFX.Blood
{
	using System.Collections.Generic;
	using Valrarel.Handle;
	using UnityEngine;

	/// <summary>
	/// Prefab handle that passes its state names to cloned blood drops.
	/// </summary>
	public class BloodDropHandleAsset : PrefabHandle
	{
		#region Fields
		[SerializeField]
		private List<string> state_names_;
		#endregion
		#region Functions
		/// <summary>
		/// Forces the clone prefab.
		/// </summary>
		/// <returns>The clone prefab.</returns>
		public override GameObject ForceClonePrefab ()
		{
			GameObject ret = base.ForceClonePrefab();
			if (ret == null)
			{
				return null;
			}

			BloodDropComponent component = ret.GetComponent<BloodDropComponent>();

			component.pStateNames = state_names_;

			return ret;
		}
		#endregion
	}
}
