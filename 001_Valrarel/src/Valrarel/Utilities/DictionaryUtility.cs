/*
 * Dictionary helpers: counters and items kept in a dictionary whose entries are created on first use.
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
        public static void SafeAddToItem<TKey>(this Dictionary<TKey, int> dictionary, TKey key, int value)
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

        public static void SafeAddToItem<TKey>(this Dictionary<TKey, float> dictionary, TKey key, float value)
        {
            float current_value;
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

        #region Items
        /// <summary>
        /// The key's item, or default_value when the key isn't there
        /// </summary>
        public static TValue SafeGetItem<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue default_value)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default_value;
        }

        /// <summary>
        /// The key's item, adding a new empty item for the key when it isn't there yet
        /// </summary>
        public static TValue SafeGetItem<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
        {
            TValue value;
            if (!dictionary.TryGetValue(key, out value))
            {
                value = new TValue();
                dictionary.Add(key, value);
            }

            return value;
        }

        /// <summary>
        /// Sets the key's item, adding it when the key isn't there yet
        /// </summary>
        public static void SafeSetItem<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
        #endregion
    }
}
