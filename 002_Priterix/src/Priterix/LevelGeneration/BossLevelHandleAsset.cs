using Valrarel.Handle;
using UnityEngine;

namespace Priterix.LevelGeneration
{
	/// <summary>
	/// Used to load boss level data
	/// </summary>
	public class BossLevelHandleAsset : LevelAsset
	{
		#region Private Variables
		[SerializeField]
		PrefabHandle boss_prefab_;
		#endregion

		#region Constructors
		public BossLevelHandleAsset()
		{

		}
		#endregion

		#region Public Properties
		public PrefabHandle pBossPrefab { get { return boss_prefab_; } }
		#endregion
	} // BossLevelHandleAsset class
} // Priterix.LevelGeneration namespace
