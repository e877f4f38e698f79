/*
 * Data asset holding four sprites for a corpse split in two: the upper and lower halves, each in
 * an in-air pose and an on-ground pose. All four are read through getters only.
 */
namespace Priterix.VFX.CorpsePart
{
	using UnityEngine;

	/// <summary>
	/// Corpse part.
	/// </summary>
	public class CorpsePartAsset : ScriptableObject
	{
		#region Fields
		[SerializeField]
		private Sprite upper_part_in_air_;

		[SerializeField]
		private Sprite lower_part_in_air_;

		[SerializeField]
		private Sprite upper_part_on_ground_;

		[SerializeField]
		private Sprite lower_part_on_ground_;
		#endregion
		#region Properties
		public Sprite pUpperPartInAir { get { return upper_part_in_air_; } }
		public Sprite pLowerPartInAir { get { return lower_part_in_air_; } }
		public Sprite pUpperPartOnGround { get { return upper_part_on_ground_; } }
		public Sprite pLowerPartOnGround { get { return lower_part_on_ground_; } }
		#endregion
	}
}
