/*
 * Snapshots and restores a hierarchical state machine component. SetValue records the active state
 * IDs plus one memento per state, gathered by a depth-first walk of the machine. TryGetValue
 * re-initializes the component with those active IDs and, in the callback it hands to
 * InitializeHFSM, reapplies each stored state memento to the state with the matching ID. The state
 * ID is the only link between a saved memento and a live state, so IDs must stay stable between
 * saving and loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valrarel.Utilities;
using System.Text;

namespace Valrarel
{
    namespace Data
    {
        [Serializable]
        public class HFSMComponentDataMemento : DataMementoBase
        {
            public HFSMComponentDataMemento()
            {

            }
            
            /// <summary>
            /// Set only by SetValue; both lists stay null on a memento that was never filled.
            /// </summary>
            public List<int> pStates { get; private set; }
            public List<Pair<int, DataMementoBase>> pStatesData { get; private set; }

            /// <summary>
            /// value must be an HFSMComponent; any other type makes the cast yield null and the
            /// next line throw.
            /// </summary>
            protected override void SetValue(object value, bool clone_values_if_possible, bool callback)
            {
                ZenraRen.HFSMComponent hfsm = value as ZenraRen.HFSMComponent;
                this.pStates = hfsm.GetActiveStateIDs();
                this.pStatesData = this.GetStatesData(hfsm);
            }

            protected override bool TryGetValue(ref object target, bool callback)
            {
                // A null target cannot be initialized, so the load is logged and reported as
                // failed instead of throwing.
                if (target == null)
                {
                    StringBuilder new_description = new StringBuilder();

                    new_description.Append("HFSM component can not be loaded from memento because it's reference is null.");

                    LogUtility.Log("HFSMComponentDataMemento", new_description.ToString(), LogTypeEnum.Error);

                    target = null;

                    return false;
                }

                ZenraRen.HFSMComponent hfsm_component = target as ZenraRen.HFSMComponent;

                hfsm_component.InitializeHFSM((ZenraRen.HFSMComponent hfsm) =>
                    {
                        // Covers a memento whose state data was never captured; then only the
                        // active states are restored.
                        if (this.pStatesData != null)
                        {
                            HFSMComponentDataMemento.SetStatesData(hfsm_component, this.pStatesData);
                        }
                    },
                    true, this.pStates, this);
                target = hfsm_component;

                return true;
            }

            private static void SetStatesData(ZenraRen.HFSMComponent hfsm_component, List<Pair<int, DataMementoBase>> datas)
            {
                hfsm_component.pHFSM.TraverseAllStatesDFS((ZenraRen.State state) =>
                    {
                        int state_id = state.pStateID;
                        // Linear search where the first match wins: with duplicate IDs only the
                        // earliest pair applies, and states without a pair keep whatever
                        // InitializeHFSM gave them.
                        Pair<int, DataMementoBase> pair = datas.Find((Pair<int, DataMementoBase> item) => item.pPair1 == state_id);

                        if (pair != null)
                        {
                            DataMementoBase data = pair.pPair2;
                            SetStateData(state, data);
                        }
                    });
            }
            private static void SetStateData(ZenraRen.State state, DataMementoBase data)
            {
                DataMementoBase.ToObject(data, state, true);
            }

            private List<Pair<int, DataMementoBase>> GetStatesData(ZenraRen.HFSMComponent hfsm_component)
            {
                List<Pair<int, DataMementoBase>> data = new List<Pair<int, DataMementoBase>>();

                // The traversal visits every state, not only the active ones, so inactive states
                // are saved too.
                hfsm_component.pHFSM.TraverseAllStatesDFS((ZenraRen.State state) =>
                    {
                        data.Add(this.GetStateData(state));
                    });

                return data;
            }
            private Pair<int, DataMementoBase> GetStateData(ZenraRen.State state)
            {
                int id = state.pStateID;
                DataMementoBase memento = DataMementoBase.FromObject(state, true, true);
                Pair<int, DataMementoBase> pair = new Pair<int, DataMementoBase>(id, memento);

                return pair;
            }
        }
    }
}
