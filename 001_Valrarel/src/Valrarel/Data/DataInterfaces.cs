/*
 * Contracts for data objects: hooks on asset creation and import, hooks around loading and
 * creating a memento, named stats stored by row, hand-written XML output and input, and stats that
 * report a value and notify when invalidated.
 */
using System.Xml.Linq;

namespace Valrarel.Data
{
    public interface IAssetModificationCallbackReciever
    {
        void AssetCreated();
        void AssetImported();
    }

    public interface IDataMementoCallbackReciever
    {
        void MementoLoadFailed();
        void MementoLoadDone(DataMementoBase memento);
        void BeforeCreatingMemento();
        void AfterMementoCreated(DataMementoBase memento);
    }

    public interface IEntityStat
    {
        int GetRow();
        void SetRow(int row);
        string GetName();
    }

    public interface IManualXmlGenerator
    {
        XElement ToXml();
    }

    public interface IManualXmlLoader
    {
        void LoadXml(XElement xml_element);
    }

    public interface IStat
    {
        float GetValue();

        /// <summary>
        /// StatDelegate receives the IStat itself, so one handler can serve several stats.
        /// </summary>
        void RegisterOnInvalidateCallback(StatDelegate on_invalidate_method, bool call_now);

        void UnregisterOnInvalidateCallBack(StatDelegate on_invalidate_method);
    }
}
