/*
 * Holds the fixed, serialized settings for one mood state: its index, the band of mood values it
 * covers, its enum value, the XP multiplier and HP regeneration it grants, and the icon and HUD
 * colour that show it. The fields are set in the inspector and exposed only through getters.
 * pValueCenter derives the midpoint of the band, and GetDescriptionText turns the bonuses into a
 * sentence for the player.
 */
using UnityEngine;

namespace Priterix.Family
{
    [System.Serializable]
    public class MoodStateData
    {
        [SerializeField]
        int index_;
        public int pIndex
        {
            get
            {
                return index_;
            }
        }

        [SerializeField]
        float min_value_;
        public float pMinValue
        {
            get
            {
                return min_value_;
            }
        }

        [SerializeField]
        float max_value_;
        public float pMaxValue
        {
            get
            {
                return max_value_;
            }
        }

        public float pValueCenter
        {
            get
            {
                // Midpoint of the band, e.g. min 0.2 and max 0.6 give 0.4.
                return (min_value_ + max_value_) / 2.0f;
            }
        }

        [SerializeField]
        FamilyMoodStateEnum mood_state_;
        public FamilyMoodStateEnum pMoodState
        {
            get
            {
                return mood_state_;
            }
        }

        [SerializeField]
        float xp_multiplier_;
        public float pXPMultiplier
        {
            get
            {
                return xp_multiplier_;
            }
        }

        [SerializeField]
        float health_regeneration_;
        public float pHealthRegeneration
        {
            get
            {
                return health_regeneration_;
            }
        }

        [SerializeField]
        Sprite icon_sprite_;
        public Sprite pIconSprite
        {
            get
            {
                return icon_sprite_;
            }
        }

        [SerializeField]
        Color hud_color_;
        public Color pHUDColor
        {
            get
            {
                return hud_color_;
            }
        }

        public string GetDescriptionText()
        {
            // The Sad state gets a fixed sentence that names no numbers, whatever multiplier or
            // regeneration is stored for it.
            if (pMoodState == FamilyMoodStateEnum.Sad)
            {
                return "Your mood is " + pMoodState + " and you receive no bonus from it.";
            }
            else
            {
                // Regeneration is stored as a fraction per second and shown as a percentage: 0.5
                // becomes "50% HP per sec", and a multiplier of 2 becomes "2X XP".
                return "You regenerate " + (pHealthRegeneration * 100.0f) + "% HP per sec and receive " + pXPMultiplier + "X XP";
            }
        }
    }
}
