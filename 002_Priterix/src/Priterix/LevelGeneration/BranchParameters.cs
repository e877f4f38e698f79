/*
 * Serializable, cloneable description of one level branch: the index of the branch it grows from,
 * the range for where it attaches, and the range for its length. Values are set only at
 * construction and exposed through read-only properties.
 */
using Valrarel;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class BranchParameters : IValrarelClonable<BranchParameters>
    {
        //Properties
        //------------------------------
        public int pSourceBranchIndex { get { return this.source_branch_index_; } }
        //------------------------------
        public RangeValue pConnectionLocationRange { get { return this.connection_location_range_; } }
        //------------------------------
        public RangeValue pLengthRange { get { return this.length_range_; } }

        //Fields
        //------------------------------
        [SerializeField]
        private int source_branch_index_;
        //------------------------------
        [SerializeField]
        private RangeValue connection_location_range_;
        //------------------------------
        [SerializeField]
        private RangeValue length_range_;

        //Con- and Destructing
        //------------------------------
        public BranchParameters(int source_branch_index, RangeValue connection_location_range, RangeValue length_range)
        {
            this.source_branch_index_ = source_branch_index;
            this.connection_location_range_ = connection_location_range;
            this.length_range_ = length_range;
        }

        //Methods
        //------------------------------
        public BranchParameters Clone()
        {
            // Both ranges go through their own Clone so the copy can be edited without touching
            // this instance's ranges; the index is a plain int.
            BranchParameters clone = new BranchParameters(this.source_branch_index_, this.connection_location_range_.Clone(), this.length_range_.Clone());
            return clone;
        }
        //------------------------------
		public object ObjectClone()
		{
			// Untyped form of Clone for the IValrarelClonable interface.
			return this.Clone();
		}
    }
}
