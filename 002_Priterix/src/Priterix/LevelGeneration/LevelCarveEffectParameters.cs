/*
 * Serializable carve-effect settings with public fields and a field-by-field Clone.
 */
using Valrarel;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class LevelCarveEffectParameters : IValrarelClonable<LevelCarveEffectParameters>
    {
        /// <summary>
        /// ProceduralLevelDesignParameters adds this on each side of a chunk when sizing and
        /// positioning rooms, so a depth of 2 grows width and height by 4 each.
        /// </summary>
        public int carve_effect_depth_;
        public float first_layer_carve_probability_;
        public float each_layer_carve_probability_multiplier_;

        //Methods
        //------------------------------
        public LevelCarveEffectParameters Clone()
        {
            // All three fields are value types, so the copy is fully independent.
            LevelCarveEffectParameters clone = new LevelCarveEffectParameters()
            {
                carve_effect_depth_ = this.carve_effect_depth_,
                first_layer_carve_probability_ = this.first_layer_carve_probability_,
                each_layer_carve_probability_multiplier_ = this.each_layer_carve_probability_multiplier_
            };
            return clone;
        }
        //------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
    }
}
