/*
 * Serializable pairing of a room generator asset with its list of placement options, which
 * RoomCollectionAsset uses to store and merge placements per room.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class RoomPlacementParameters : IValrarelClonable<RoomPlacementParameters>
    {
        //Properties
        //------------------------------
        public RoomGeneratorAsset pRoomAsset { get { return this.room_asset_; } }
        //------------------------------
        public List<RoomPlacementOptionParameters> pPlacementOptions { get { return this.placement_options_; } }

        //Fields
        //------------------------------
        [SerializeField]
        private string name_;
        //------------------------------
        [SerializeField, FormerlySerializedAs("tile_container_generator_asset_")]
        private RoomGeneratorAsset room_asset_;
        //------------------------------
        [SerializeField]
        private List<RoomPlacementOptionParameters> placement_options_;

        //Construction
        //------------------------------
        public RoomPlacementParameters(RoomGeneratorAsset room_asset, List<RoomPlacementOptionParameters> placement_options)
        {
            this.room_asset_ = room_asset;
            // The list is kept as given, and AddPlacement in RoomCollectionAsset appends to it
            // through pPlacementOptions, so the caller's list changes too.
            this.placement_options_ = placement_options;
        }
        //------------------------------
        public RoomPlacementParameters()
        {
        }

        //IClonable
        //------------------------------
        public RoomPlacementParameters Clone()
        {
            // The room asset is assigned directly while every placement option is cloned; the name
            // is copied separately because the constructor does not take it.
            RoomPlacementParameters clone = new RoomPlacementParameters(this.room_asset_, this.placement_options_.CloneListRecursive());
            clone.name_ = this.name_;
            return clone;
        }
        //------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
    }
}
