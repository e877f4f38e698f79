/*
 * Serializable reference to an FMOD event, given either by an FMODAsset or by a direct path string
 * as chosen by mode_. GetEventPath returns the path for the current mode.
 */
using UnityEngine;
using System;

namespace Valrarel.FMOD
{
	// ----------------------------------------------------------------------------------------------------------------
    [Serializable]
	public class FMODEvent
	{
        /// <summary>
        /// Decides which of path_ and asset_ GetEventPath reads; the other field keeps its value.
        /// </summary>
        [SerializeField] FMODEventMode mode_;
        [SerializeField, FMODUnity.EventRef] string path_;
        [SerializeField] FMODAsset asset_;


        // ----------------------------------------------------------------------------------------------------------------
        #region Properties
        public FMODEventMode pMode { get { return mode_; } }

        /// <summary>
        /// The setters here and on pAsset change the stored value without touching mode_.
        /// </summary>
        public string pPath
        {
            get
            {
                return path_;
            }
            set
            {
                path_ = value;
            }
        }

        public FMODAsset pAsset
        {
            get
            {
                return asset_;
            }
            set
            {
                asset_ = value;
            }
        }
        #endregion




        // ----------------------------------------------------------------------------------------------------------------
        #region Public Functions
        public void SetDirectMode(string path)
        {
            mode_ = FMODEventMode.Direct;
            path_ = path;
        }

        public void SetAssetMode(FMODAsset asset)
        {
            mode_ = FMODEventMode.Asset;
            asset_ = asset;
        }

        public string GetEventPath()
        {
            switch (mode_)
            {
                case FMODEventMode.Asset:
                    // Asset mode without an asset returns null. Any mode other than the two
                    // handled throws NotImplementedException.
                    if (null == asset_)
                        return null;
                    else
                        return asset_.path;
                case FMODEventMode.Direct:
                    return path_;
                default:
                    throw new System.NotImplementedException();
            }
        }
        #endregion
	}
}
