/*
 * Data asset holding the splash, particle and drop colors for blood effects, each white until set
 * in the inspector and read through getters only.
 */
namespace Priterix.VFX.Blood
{
	using UnityEngine;

	/// <summary>
	/// Blood color asset.
	/// </summary>
	public class BloodColorAsset : ScriptableObject
	{
		#region Fields
		[SerializeField]
		private Color splash_color_ = Color.white;

		[SerializeField]
		private Color particle_color_ = Color.white;
		
		[SerializeField]
		private Color drop_color_ = Color.white;
		#endregion
		#region Properties
		public Color pSplashColor { get { return splash_color_; } }
		public Color pParticleColor { get { return particle_color_; } }
		public Color pDropColor { get { return drop_color_; } }
		#endregion
	}
}
