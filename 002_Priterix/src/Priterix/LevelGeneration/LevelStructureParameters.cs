/*
 * Serializable level structure: the main path length range, the list of branches and the room
 * collection asset. It provides a deep Clone and a helper that appends branches.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration
{
	[System.Serializable]
	public class LevelStructureParameters : IValrarelClonable<LevelStructureParameters>
	{
		//Properties
		//------------------------------
		public RangeValue pMainPathLengthRange {
			set { this.main_path_length_range_ = value; }
			get { return this.main_path_length_range_; }
		}
		//------------------------------
		public List<BranchParameters> pBranches { get { return this.branches_; } }
		//------------------------------
		public RoomCollectionAsset pRooms { get { return this.rooms_; } }
		
		//Fields
		//------------------------------
		[SerializeField]
		private RangeValue main_path_length_range_;
		//------------------------------
		[SerializeField]
		private List<BranchParameters> branches_;
		//------------------------------
		[SerializeField]
		private RoomCollectionAsset rooms_;

		//Constructing
		//------------------------------
		public LevelStructureParameters()
		{
		}

		//Methods
		//------------------------------
		public LevelStructureParameters Clone()
		{
			// Deep copy: the range and branch list are cloned, and a non-null room collection is
			// cloned into a new asset instance, so edits to the copy leave the source asset
			// intact.
			LevelStructureParameters clone = new LevelStructureParameters()
			{
				main_path_length_range_ = this.main_path_length_range_.Clone(),
				branches_ = this.branches_.CloneListRecursive(),
				rooms_ = (this.rooms_ == null) ? null : this.rooms_.Clone()
			};
			return clone;
		}
		//------------------------------
		public object ObjectClone()
		{
			return this.Clone();
		}
		//------------------------------
		public int AddBranch(BranchParameters branch_parameters)
		{
			this.branches_.Add(branch_parameters);
			// Returns the new branch's position in pBranches; with three branches already present
			// it returns 3.
			return this.branches_.Count - 1;
		}

	}
}
