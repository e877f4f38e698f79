/*
 * Serializable settings for procedural levels: structure, door width range, carve effect, a
 * tile-block display flag and a budget of additional rooms. Room geometry is derived from chunk
 * geometry by growing it by the carve depth on every side. AdditionalRoomUsed spends the room
 * budget.
 */
using Valrarel;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class ProceduralLevelDesignParameters : IValrarelClonable<ProceduralLevelDesignParameters>
    {
        //Properties
        //------------------------------
        public LevelStructureParameters pStructure { get { return this.structure_; } set { this.structure_ = value; } }
        //------------------------------
        public RangeValue pDoorsWidthRange { get { return this.doors_width_range_; } set { this.doors_width_range_ = value; } }
        //------------------------------
        public LevelCarveEffectParameters pCarveEffect { get { return this.carve_effect_; } set { this.carve_effect_ = value; } }
        //------------------------------
        public bool pShowTileBlocks { get { return this.show_tile_blocks_; } set { this.show_tile_blocks_ = value; } }
        //------------------------------
        public int pSupportedAdditionalRoomCount { get{ return this.supported_additional_room_count_; } set{ this.supported_additional_room_count_ = value; } }

        //Field
        //------------------------------
        [SerializeField]
        private LevelStructureParameters structure_;
        //------------------------------
        [SerializeField]
        private RangeValue doors_width_range_;
        //------------------------------
        [SerializeField]
        private LevelCarveEffectParameters carve_effect_;
        //------------------------------
        [SerializeField]
        private bool show_tile_blocks_;
        //------------------------------
        [SerializeField]
        private int supported_additional_room_count_;

        //Con- and Destructing
        //------------------------------
        public ProceduralLevelDesignParameters()
        {
        }
        
        //Methods
        //------------------------------
        public Rect CalculateRoomArea(Rect chunk_area)
        {
            // Example with carve depth 2 and a chunk at (10, 20) sized 8 by 6: the room starts at
            // (8, 18) and is 12 by 10, centred on the chunk.
            Vector2 room_size = this.CalculateRoomSize(chunk_area.width, chunk_area.height);
            Rect r = new Rect(chunk_area.xMin - this.carve_effect_.carve_effect_depth_, chunk_area.yMin - this.carve_effect_.carve_effect_depth_, room_size.x, room_size.y);
            return r;
        }
        //------------------------------
        public Vector2 CalculateRoomSize(Vector2 chunk_size)
        {
            // Vector2 overload that forwards x and y as width and height.
            return this.CalculateRoomSize(chunk_size.x, chunk_size.y);
        }
        //------------------------------
        public Vector2 CalculateRoomSize(float chunk_width, float chunk_height)
        {
            // Depth counts twice per axis because the room extends outward on both sides.
            return new Vector2(chunk_width + 2 * this.carve_effect_.carve_effect_depth_, chunk_height + 2 * this.carve_effect_.carve_effect_depth_);
        }
        //------------------------------
        public void AdditionalRoomUsed(int count)
        {
            // The budget is reduced before the check, so the negative count stays stored when the
            // exception is thrown; with 2 remaining, using 3 leaves -1 and throws.
            this.supported_additional_room_count_ -= count;
            if(this.supported_additional_room_count_ < 0)
                throw new System.Exception("Additional rooms over used");
        }

        //IClonable
        //------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
        //------------------------------
        public ProceduralLevelDesignParameters Clone()
        {
            // structure_ and carve_effect_ are cloned through their own Clone and must be
            // non-null; the flag and count are copied as values.
            return new ProceduralLevelDesignParameters()
            {
                structure_ = this.structure_.Clone(),
                doors_width_range_ = this.doors_width_range_.Clone(),
                carve_effect_ = this.carve_effect_.Clone(),
                show_tile_blocks_ = this.show_tile_blocks_,
                supported_additional_room_count_ = this.supported_additional_room_count_
            };
        }
    }
}
