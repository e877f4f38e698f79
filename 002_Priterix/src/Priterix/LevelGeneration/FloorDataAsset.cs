/*
 * Read-only data asset for a floor, with a number, an internal name, the place it belongs to and a
 * name shown to players, all set through serialized inspector fields.
 */
using Priterix.Morta;
using Valrarel.Data;
using UnityEngine;


namespace Priterix.LevelGeneration
{
    public class FloorDataAsset: IdentifiableAsset
    {
        [SerializeField]
        private int number_;
        [SerializeField]
        private string name_;
        [SerializeField]
        private MortaPlacesEnum place_;
        [SerializeField]
        private string player_friendly_name_;

        public int pNumber            { get { return number_; }}
        public string pName           { get { return name_; }}
        public MortaPlacesEnum pPlace { get { return place_; }}
        public string pPlayerFriendlyName { get { return player_friendly_name_; }}
    }
}
