/*
 * Abstract ScriptableObject base for level environments, defining the hooks a loader calls to
 * dress a generated map and carrying a serialized morta place value.
 */
using System;
using UnityEngine;

using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;

using Priterix.Castle;
using Priterix.GameManager;
using Priterix.MaterialsAndShaders;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Utilities;

using Priterix.LevelGeneration.Copenhagen;



namespace Priterix.LevelGeneration.Environment
{
    [Serializable]
    public abstract class EnvironmentBase : ScriptableObject, IValrarelClonable, IValrarelClonable<EnvironmentBase>
    {
        [SerializeField]
        private MortaPlacesEnum morta_place_;



        #region EnvironmentBase
        // Use this for initialization
        public abstract void InitializeEnvironment();

        public abstract void InitializeTile(Tile tile, TileComponent tile_component, int x, int y);

        public abstract void FinalizeEnvironment();

        public abstract bool GetIsPlayerLightRequired();
        #endregion



        #region EnvironmentBaseStandards
        public MortaPlacesEnum pMortaPlace
        {
            get { return morta_place_; }
        }
        #endregion



        #region IValrarelClonable
        /// <summary>
        /// Returns this same instance rather than a copy, so every clone shares the asset's fields
        /// and any state a subclass keeps.
        /// </summary>
        public EnvironmentBase Clone()
        {
            return this;
        }

        public object ObjectClone()
        {
            return Clone();
        }
        #endregion
    }
}
