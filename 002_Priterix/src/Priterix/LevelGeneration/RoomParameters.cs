/*
 * Serializable entry for one room type in a batch: generator asset, selection weight, maximum
 * count and owner text. Each new instance also creates its own dynamic GUID. The entry can turn
 * itself into a generation capsule on request.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class RoomParameters : IValrarelClonable<RoomParameters>
    {
        //Properties
        //------------------------------
        public string pDynamicGUID { get { return this.dynamic_guid_; } }
        //------------------------------
        public RoomGeneratorAsset pRoomType { get { return this.room_type_; } }
        //------------------------------
        public float pProbability { get{ return this.probability_; } }
        //------------------------------
        public int pMaxCount { get{ return this.max_count_; } }
        //------------------------------
        public string pOwnerText { get { return this.owner_text_; } }


        //Fields
        //------------------------------
        [SerializeField]
        private string name_;
        //------------------------------
        [SerializeField]
        private string dynamic_guid_;
        //------------------------------
        [SerializeField]
        private RoomGeneratorAsset room_type_;
        //------------------------------
        [SerializeField]
        private float probability_;
        //------------------------------
        [SerializeField]
        private int max_count_;
        //------------------------------
        [SerializeField]
        private string owner_text_;

        //Con- and Destructing
        //------------------------------
        public RoomParameters(RoomGeneratorAsset room_type_enum, float probability, int max_count, string owner_text)
        {
            // A new GUID is generated on every construction, including through Clone, so a clone
            // gets a different dynamic GUID from its source.
            this.dynamic_guid_ = System.Guid.NewGuid().ToString();
            this.room_type_ = room_type_enum;
            this.probability_ = probability;
            this.max_count_ = max_count;
            this.owner_text_ = owner_text;
        }
        
        //Methods
        //------------------------------
        public RoomParameters Clone()
        {
            // Goes through the constructor, so the clone receives a new dynamic GUID while type,
            // weight, cap, owner text and name are copied.
            RoomParameters clone = new RoomParameters(this.room_type_, this.probability_, this.max_count_, this.owner_text_);
            clone.name_ = this.name_;
            return clone;
        }
        //------------------------------
        public object ObjectClone()
        {
            return Clone();
        }
        //------------------------------
        public TileContainerGeneratorCapsule CreateTileContainerGeneratorCapsule(ref List<RoomGeneratorAsset> tile_container_generators)
        {
            // Each call appends the generator to the caller's list, so picking the same type twice
            // adds it twice. The capsule carries this entry's dynamic GUID and owner text.
            tile_container_generators.Add(this.room_type_);
            return new TileContainerGeneratorCapsule(this.room_type_, this.dynamic_guid_, this.owner_text_);
        }
    }
}
