/*
 * Stores serializable save values under integer child indices.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Priterix.Save {
    [Serializable]
    public class SaveDataNode {
        private Dictionary<int, System.Object> children_;

        public SaveDataNode() {
            children_ = new Dictionary<int, System.Object>();
        }
        public void AddChildData(int child_index, System.Object value) {
            // Dictionary.Add throws ArgumentException on a duplicate index, and GetChild throws
            // KeyNotFoundException for a missing one.
            children_.Add(child_index, value);
        }
        public System.Object GetChild(int child_index) {
            return children_[child_index];
        }
    }
}
