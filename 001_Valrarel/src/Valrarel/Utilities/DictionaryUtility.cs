/*
 * Dictionary helpers: counters kept in a dictionary whose entries are created on first use.
 */
using System.Collections.Generic;

namespace Valrarel.Utilities
{
    public static class DictionaryUtility
    {
        #region Counters
        /// <summary>
        /// Adds the value to the key's item, adding the item with the value when the key isn't there yet
        /// </summary>
        public static void SafeAddToItem<TKey>(Dictionary<TKey, int> dictionary, TKey key, int value)
        {
            int current_value;
            if (dictionary.TryGetValue(key, out current_value))
            {
                dictionary[key] = current_value + value;
            }
            else
            {
                dictionary.Add(key, value);
            }
        }
        #endregion
    }
}
