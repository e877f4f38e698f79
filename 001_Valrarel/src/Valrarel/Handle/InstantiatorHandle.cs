using Valrarel.Data;
using UnityEngine;

namespace Valrarel.Handle
{
    /// <summary>
    /// This class is to separate the abstract and instantiable parts.
    /// (<see cref="IInstantiator"/> & <see cref="IdentifiableAsset"/> from inventory data)
    /// </summary>
    public abstract class InstantiatorHandle : IdentifiableAsset, IInstantiator
    {
        #region methods
        /// <summary>
        /// Provide an instance of the item with its physics (note : the pool will only retain
        /// the visual part of the item).
        /// This instance can be recycled to save memory.
        /// </summary>
        /// <returns>An instance of the item.</returns>
        public abstract GameObject AcquireInstance(bool pool_only_ = false);
        #endregion methods
    }
}
