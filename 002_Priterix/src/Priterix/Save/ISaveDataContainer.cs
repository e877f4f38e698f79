/*
 * Generic contract to load state from, and produce, a save-data value of type T.
 */
namespace Priterix.Save
{
    public interface ISaveDataContainer<T>
    {
        void LoadFromSaveData(T data);
        T GetSaveData();
    }
}
