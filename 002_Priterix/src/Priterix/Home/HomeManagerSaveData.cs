/*
 * Serializable record of the residents last in the home, kept as the list reference it was
 * constructed with.
 */
using UnityEngine;
using Priterix.Narrative;
using System.Collections.Generic;

namespace Priterix.Home{
    [System.Serializable]
    public class HomeManagerSaveData {

        [SerializeField] private List<EntityEnum> last_resident_entities_;
        public List<EntityEnum> pLastResidentEntities{get{ return last_resident_entities_; }}

        public HomeManagerSaveData(List<EntityEnum> last_resident_entities){
            last_resident_entities_ = last_resident_entities;
        }
    }
}
