/*
 * Asset holding two colors that returns a random color on the straight line between them.
 */
using UnityEngine;

namespace Valrarel
{
    public class ColorRangeAsset : ScriptableObject
    {
        [SerializeField]
        private Color color_1_;
        [SerializeField]
        private Color color_2_;

        /// <summary>
        /// Both colors start white, so an unedited asset yields white.
        /// </summary>
        public ColorRangeAsset()
        {
            color_1_ = Color.white;
            color_2_ = Color.white;
        }

        public Color GetRandomColor()
        {
            // Random.value lies in [0, 1], so for example 0.25 gives a color a quarter of the way
            // from color_1_ to color_2_.
            return Color.Lerp(color_1_, color_2_, Random.value);
        }
    }
}
