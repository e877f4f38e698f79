/*
 * ScriptableObject asset that holds one FMOD event path, set in the inspector and read through
 * pEventPath.
 */
using UnityEngine;

namespace Valrarel.FMOD
{
	public class FMODEventAsset : ScriptableObject
	{
        [SerializeField, FMODUnity.EventRef] string event_path_;

        // ------------------------------------------------------------------------------------------
        #region Properties
        public string pEventPath { get { return event_path_; } }
        #endregion
	}
}
