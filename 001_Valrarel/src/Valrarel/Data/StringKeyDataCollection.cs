/*
 * Stores values of any type under string keys, in two parallel lists searched in order. Each key
 * can be added only once, and a lookup returns the value at the key's position.
 */
using Valrarel.Utilities;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Valrarel.Data
{
    /// <summary>
    /// A simple class that let you store a bunch of data associated with string key. Used for complex definition with flexible schema.
    /// </summary>
    [System.Serializable]
    public class StringKeyDataCollection
    {
        private const string kLogName = "StringKeyDataCollection";

        /// <summary>
        /// Entry i in keys_ and entry i in values_ belong together; AddItem appends to both, so
        /// their lengths always match.
        /// </summary>
        [MementoField, SerializeField]
        private List<string> keys_;
        [MementoField, SerializeField]
        private List<object> values_;

        public StringKeyDataCollection()
        {
            keys_ = new List<string>();
            values_ = new List<object>();
        }

        /// <summary>
        /// A key that is already present logs an error and drops the new value, so the first value
        /// stored under a key is kept.
        /// </summary>
        public void AddItem(string key, object value)
        {
            int index = keys_.IndexOf(key);
            if (index >= 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Can't add item because list already contain an item with key '");
                sb.Append(key);
                sb.Append("'");
                LogUtility.Log(kLogName, sb.ToString(), LogTypeEnum.Error);
            }
            else
            {
                keys_.Add(key);
                values_.Add(value);
            }
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so a stored null cannot be told apart
        /// from a missing key.
        /// </summary>
        public object GetItem(string key)
        {
            int index = keys_.IndexOf(key);
            if (index >= 0)
            {
                return values_[index];
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Can't get item because there's no item with key '");
                sb.Append(key);
                sb.Append("'");
                LogUtility.Log(kLogName, sb.ToString(), LogTypeEnum.Warning);
            }

            return null;
        }
    }
}
