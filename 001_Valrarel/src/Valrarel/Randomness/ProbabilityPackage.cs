/*
 * Picks an item by walking cumulative probabilities: each item owns a slice of the range from 0 to
 * 1 as wide as its probability, and the two lists are read in parallel by index.
 */
namespace Valrarel.Randomness
{
    using System.Collections.Generic;
    using UnityEngine;
    using Utilities;

    [System.Serializable]
    public class ProbabilityPackage<T>
    {
        //public methods
        public T GetRandomItem()
        {
            return GetItem(Random.Range(0.0f, 1.0f));
        }

        public T GetItem(float random_value)
        {
            float val = random_value;

            // For example, with probabilities 0.2, 0.5 and 0.3 and a value of 0.6: 0.6 is not
            // below 0.2, which leaves 0.4; 0.4 is below 0.5, so the second item is returned.
            for (int i = 0; i < items_.Count; ++i)
            {
                float probability = probabilities_[i];
                if (val < probability)
                {
                    return items_[i];
                }

                val -= probability;
            }

            //else
            System.Text.StringBuilder log = new System.Text.StringBuilder();
            log.Append("given random value '");
            log.Append(random_value);
            log.Append("' is out of range");
            LogUtility.Log(typeof(T).Name + " Probabiility Package", log.ToString(), LogTypeEnum.Error);

            // A value beyond the summed probabilities logs an error and falls back to the first
            // item.
            return items_[0];
        }

        //variables
        [SerializeField]
        private List<T> items_;

        [SerializeField]
        private List<float> probabilities_;

    }
}
