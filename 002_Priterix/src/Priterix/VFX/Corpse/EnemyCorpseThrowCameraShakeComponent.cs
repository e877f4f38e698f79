namespace Priterix.VFX.Corpse
{
	using Priterix.CameraManager;
	using UnityEngine;

	/// <summary>
	/// Enemy corpse throw camera shake component.
	/// </summary>
	public class EnemyCorpseThrowCameraShakeComponent : MonoBehaviour
	{
		#region Functions
		/// <summary>
		/// Shorts the camera shake.
		/// </summary>
		public void ShortCameraShake()
		{
			CameraShakeComponent.sSingleton.AttackShake(CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2);
		}

		/// <summary>
		/// Normals the camera shake.
		/// </summary>
		public void NormalCameraShake()
		{
			CameraShakeComponent.sSingleton.Shake(CameraShakeTypeEnum.Perlin, 0.3f, 0.08f, 3);
		}

		/// <summary>
		/// Heavies the camera shake.
		/// </summary>
		public void HeavyCameraShake()
		{
			CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin, 0.4f, 0.1f, 3);
		}
		#endregion
	}
}
