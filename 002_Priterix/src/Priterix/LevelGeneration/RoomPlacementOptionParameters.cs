/*
 * Serializable placement option for a room: a branch index, a location range and an additive flag,
 * all read-only after construction.
 */
using Valrarel;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class RoomPlacementOptionParameters : IValrarelClonable<RoomPlacementOptionParameters>
    {
        //Proporties
        //------------------------------
        public int pBranchIndex {get {return this.branch_index_;}}
        //------------------------------
        public RangeValue pLocationRange {get {return this.location_range_;}}
        //------------------------------
        public bool pIsAdditive {get {return this.is_additive_;}}

        //Fields
        //------------------------------
        [SerializeField]
        private int branch_index_;
        //------------------------------
        [SerializeField]
        private RangeValue location_range_;
        //------------------------------
        [SerializeField]
        private bool is_additive_;

        //Construction
        //------------------------------
        public RoomPlacementOptionParameters(int branch_index, RangeValue location_range, bool is_additive)
        {
            // No checks are made; any branch index and range are stored as given.
            this.branch_index_ = branch_index;
            this.location_range_ = location_range;
            this.is_additive_ = is_additive;
        }
        //------------------------------
        public RoomPlacementOptionParameters()
        {
        }

        //IClonable
        //------------------------------
        public RoomPlacementOptionParameters Clone()
        {
            // Unlike the other parameter classes here, the location range is passed on without
            // calling its Clone, so whether the copy shares it depends on RangeValue being a class
            // or a struct.
            RoomPlacementOptionParameters clone = new RoomPlacementOptionParameters(this.branch_index_, this.location_range_, this.is_additive_);
            return clone;
        }
        //------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
    }
}
