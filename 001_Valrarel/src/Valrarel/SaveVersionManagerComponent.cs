/*
 * Scene component that owns the version-to-action-code table and forwards loading calls to a
 * lazily created SaveVersionManager. The table is serialized but hidden from the inspector, and
 * its length defines the current version.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;

namespace Valrarel
{
    namespace Data
    {
        public class SaveVersionManagerComponent : MonoBehaviour
        {
            private const string kLogName = "SaveVersionManager";

            [SerializeField, HideInInspector]
            private List<int> updates_action_code_;
            /// <summary>
            /// Not serialized by Unity; GetInternalManager creates it on first use.
            /// </summary>
            private SaveVersionManager internal_manager_;

            public List<int> pUpdatesActionCode { get { return this.updates_action_code_; } }
            /// <summary>
            /// The last valid index of the table: 4 codes give version 3, and an empty table gives
            /// -1. Loading a save made at this version requires no actions, because BeginLoading
            /// starts past the end.
            /// </summary>
            public int pCurrentVersion { get { return this.pUpdatesActionCode.Count - 1; } }

            private SaveVersionManager GetInternalManager()
            {
                if (this.internal_manager_ == null)
                {
                    this.internal_manager_ = new SaveVersionManager();
                }

                return this.internal_manager_;
            }

            public void BeginLoading(int save_version)
            {
                SaveVersionManager manager = this.GetInternalManager();

                manager.BeginLoading(this.updates_action_code_, save_version);
            }
            public void EndLoading()
            {
                SaveVersionManager manager = this.GetInternalManager();

                manager.EndLoading();
            }

            public void ClearRequiredActions()
            {
                this.GetInternalManager().ClearRequiredActions();
            }

            public bool ContainsActionCode(int action_code)
            {
                return this.GetInternalManager().ContainsActionCode(action_code);
            }
        }
    }
}
