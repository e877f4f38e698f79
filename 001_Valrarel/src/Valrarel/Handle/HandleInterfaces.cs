/*
 * Contracts for control handles and for creating objects: a handle callback, a receiver told when
 * a handle is activated, deactivated or used, a GUID setter, and instantiators that hand out
 * objects, optionally from a prefab and a light variant of it.
 */
using UnityEngine;

namespace Valrarel.Handle
{
    /// <summary>
    /// The constraint ties each callback to one ControlHandle type.
    /// </summary>
    public delegate void IControlHandleStackDelegate<T>(T control_handle) where T : ControlHandle;

	public interface IControlHandleCallbackReceiver<T>
	{
        void Activated(T handle);
        void Deactivated(T handle);
        void Used(T handle);
    }

    public interface IGuidSet
    {
        void SetGuid(string guid);
    }

    /// <summary>
    /// Clase que gestiona la forma en la que los objetos del juego se instancian
    /// </summary>
    public interface IInstantiator
    {

        GameObject AcquireInstance(bool pool_only_ = false);
    }

    public interface IPrefabInstantiator : IInstantiator
    {
        bool MakeLightPrefab { get; }

        GameObject GetPrefab();

        GameObject GetLightPrefab();
    }
}
