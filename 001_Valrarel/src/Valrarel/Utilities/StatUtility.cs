using Valrarel.Data;
using System;
using UnityEngine;

namespace Valrarel.Utilities
{
    public static class StatUtility
    {

        /// <summary>
        /// Returns the string value of a stat or its alternative string
        /// </summary>
        public static string GetStatValueString(this IStat stat)
        {
            return GetValueString(()=> { return stat.GetValue(); });
            
        }

        /// <summary>
        /// Returns the string value of a calculation or its alternative string
        /// </summary>
        public static string GetValueString(Func<float> calculate_method)
        {
            string string_value;
            try
            {
                string_value = calculate_method.Invoke().ToString();
            }
            catch
            {
                string_value = "NAN";
            }

            return string_value;
            
        }

        /// <summary>
        /// Returns the stat value randomized by the given tolerance factor
        /// </summary>
        public static float RandomOnStatByFactor(this IStat stat, float tolerance_factor)
        {
            float random_tolerance_factor = 1 + UnityEngine.Random.Range(-tolerance_factor, tolerance_factor);
            return stat.GetValue() * random_tolerance_factor;
        }

        /// <summary>
        /// Returns the stat value randomized by the given tolerance value
        /// </summary>
        public static float RandomOnStatByValue(this IStat stat, float tolerance_value)
        {
            float random_tolerance_value = UnityEngine.Random.Range(-tolerance_value, tolerance_value);
            return stat.GetValue() + random_tolerance_value;
        }
    }

}
