/*
 * Serializable colour and intensity for a level's ambient light. It exposes read-only properties
 * and can be cloned through both the typed and the object-returning clone interface.
 */
using UnityEngine;
using System;

namespace Priterix.LevelGeneration.Lighting
{
    //-------------------------------------------------------------------
    [Serializable]
    public class LevelLightParameters : Valrarel.IValrarelClonable, Valrarel.IValrarelClonable<LevelLightParameters>
    {
        //-------------------------------------------------------------------
        // Data Members
        [SerializeField]
        private Color color_;

        [SerializeField]
        private float intensity_;
        //-------------------------------------------------------------------
        // Properties
        public Color pColor
        {
            get { return color_; }
        }

        public float pIntensity
        {
            get { return intensity_; }
        }
        //-------------------------------------------------------------------
        // Public Methods

        //-------------------------------------------------------------------
        public LevelLightParameters Clone()
        {
            // Color is a struct and intensity a float, so the new instance shares no state with
            // this one.
            return new LevelLightParameters() { color_ = color_, intensity_ = intensity_ };
        }

        public object ObjectClone()
        {
            // Calls the typed Clone, so both interfaces give equal copies.
            return Clone();
        }
        //-------------------------------------------------------------------
    }
    //-------------------------------------------------------------------
}
