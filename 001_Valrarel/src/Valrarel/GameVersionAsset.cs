using UnityEngine;

namespace Valrarel
{
    /// <summary>
    /// Contains the game version configured in the project when build.
    /// </summary>
    public class GameVersionAsset : ScriptableObject
    {
        [SerializeField]
        private string version_;
        public string pVersion { get { return version_; } }
    }
}
