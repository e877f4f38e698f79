/*
 * ScriptableObject asset that gathers room batches and per-room placement entries for a level.
 * Random room selection runs every batch in order and concatenates their capsules. Placement
 * entries are looked up by room asset GUID. AddRoom registers a single room as its own batch, and
 * AddPlacement attaches placement options to a room, merging into an existing entry for the same
 * asset.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Valrarel;
using Valrarel.Utilities;

namespace Priterix.LevelGeneration
{
    public class RoomCollectionAsset : ScriptableObject, IValrarelClonable<RoomCollectionAsset>
    {
        //Properties
        //------------------------------
        public RoomGeneratorAsset pDefaultTileContainerGenerator { get { return this.default_tile_container_generator_; } set { this.default_tile_container_generator_ = value; } }


        //Fields
        //------------------------------
        [SerializeField]
        private RoomGeneratorAsset default_tile_container_generator_;
        //------------------------------
        [SerializeField]
        private List<RoomBatchParameters> rooms_;
        //------------------------------
        [SerializeField]
        private List<RoomPlacementParameters> placements_;

        //Constructing
        //------------------------------
        public RoomCollectionAsset()
        {
            // Does no setup; Clone obtains instances through CreateInstance.
            return;
        }

        //Methods
        //------------------------------
        public RoomCollectionAsset Clone()
        {
            // The default generator is assigned directly while both lists are cloned, so edits to
            // the copy's batches and placements leave this asset unchanged.
            RoomCollectionAsset clone = RoomCollectionAsset.CreateInstance<RoomCollectionAsset>();
            clone.default_tile_container_generator_ = this.default_tile_container_generator_;
            clone.rooms_ = this.rooms_.CloneListRecursive();
            clone.placements_ = this.placements_.CloneListRecursive();
            return clone;
        }
        //------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
        //------------------------------
        public RoomPlacementParameters GetPlacementOptions(string room_asset_guid)
        {
            // Returns the first entry whose room asset is set and has this GUID, or null when none
            // matches; entries without an asset are skipped rather than dereferenced.
            RoomPlacementParameters placement_parameters = this.placements_.Find(placement => { return placement.pRoomAsset != null && placement.pRoomAsset.pGUID == room_asset_guid; });
            return placement_parameters;
        }
        //------------------------------
        public List<TileContainerGeneratorCapsule> GetRandomRoomCapsuleList(ref List<RoomGeneratorAsset> tile_container_generators)
        {
            List<TileContainerGeneratorCapsule> random_tile_container_generator_capsules = new List<TileContainerGeneratorCapsule>();
            if(this.rooms_ != null)
            {
                for(int current_index = 0; current_index < this.rooms_.Count; ++current_index)
                {
                    List<TileContainerGeneratorCapsule> tcgc = this.rooms_[current_index].GetRandomRoomCapsuleList(ref tile_container_generators);
                    random_tile_container_generator_capsules.AddRange(tcgc);
                }
            }
            return random_tile_container_generator_capsules;
        }
        //------------------------------
        public void AddPlacement(RoomGeneratorAsset room_asset_, List<RoomPlacementOptionParameters> placement_options)
        {
            // Matches with == on the asset rather than by GUID; a match gets the new options
            // appended, otherwise a new entry is added.
            RoomPlacementParameters existing_placement = this.placements_.Find(placement => { return placement.pRoomAsset == room_asset_; });
            if(existing_placement == null)
                this.placements_.Add(new RoomPlacementParameters(room_asset_, placement_options));
            else
                existing_placement.pPlacementOptions.AddRange(placement_options);
        }
        //------------------------------
        public string AddRoom(RoomGeneratorAsset room_asset, string owner_text)
        {
            // With weight 1, max count 1 and a 1..1 count range, the batch yields this room at
            // most once per GetRandomRoomCapsuleList call. The returned dynamic GUID is the one
            // its capsules carry.
            RoomParameters room = new RoomParameters(room_asset, 1, 1, owner_text);
            RoomBatchParameters room_batch = new RoomBatchParameters(new RangeValue(1,1), new List<RoomParameters>(){room});
            this.AddRoom(room_batch);
            return room.pDynamicGUID;
        }
        //------------------------------
        public void AddRoom(RoomBatchParameters room)
        {
            this.rooms_.Add(room);
        }
        //------------------------------
        public string AddRoom(RoomGeneratorAsset room_asset, bool is_additive, RoomPlacementOptionParameters[] placement_options, string owner_text)
        {
            if(room_asset == null)
            {
                // A null asset is reported and rejected before anything is added; the caller gets
                // an empty string instead of a GUID.
                Debug.LogError("Can't add room to level because room asset is null!");
                return string.Empty;
            }
            string guid = this.AddRoom(room_asset, owner_text);
            // Room and placement are added as a pair, so GetPlacementOptions can later find the
            // placement by the asset's GUID.
            this.AddPlacement(room_asset, placement_options.ToList());
            return guid;
        }
        //------------------------------
        private void OnValidate()
        {
            // Unity calls this in the editor when the asset loads or changes; each placement
            // without a room asset is logged with its index, using this asset as the log context.
            for(int index = 0; index < this.placements_.Count; ++index)
            {
                RoomPlacementParameters placement = this.placements_[index];
                if(placement.pRoomAsset == null)
                    Debug.LogError("'" + this.name + "'.Placements[ " + index + " ] tile container generator is not set!", this);
            }
        }
    }
}
