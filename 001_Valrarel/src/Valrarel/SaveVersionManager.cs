/*
 * Works out which upgrade actions a save needs when it is loaded. The action-code list is indexed
 * by version. BeginLoading gathers the distinct codes for every version newer than the save and
 * publishes the instance as sSingleton; EndLoading clears both.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        public class SaveVersionManager
        {
            public SaveVersionManager()
            {
                this.required_actions_ = new List<int>();
            }
            public static SaveVersionManager sSingleton { get; private set; }
            public List<int> pRequiredActions { get { return this.required_actions_; } }

            public void BeginLoading(List<int> updates_action_code, int save_version)
            {
                SaveVersionManager.sSingleton = this;
                this.required_actions_.Clear();

                // Example: codes [-1, 3, -1, 5, 3] and save_version 1 scan indexes 2 to 4, skip -1
                // and the repeated 3, and give [5, 3]. A save at or past the last index needs no
                // actions; a save_version below -1 makes the index negative and throws
                // ArgumentOutOfRangeException.
                for (int i = save_version + 1; i < updates_action_code.Count; i ++)
                {
                    int action = updates_action_code[i];

                    if (action == SaveVersionManager.kNothing)
                    {
                        continue;
                    }

                    if (!this.required_actions_.Contains(action))
                    {
                        this.required_actions_.Add(action);
                    }
                }
            }
            public void EndLoading()
            {
                this.required_actions_.Clear();

                // Cleared regardless of which instance set it.
                SaveVersionManager.sSingleton = null;
            }

            public void ClearRequiredActions()
            {
                this.required_actions_.Clear();
            }

            public bool ContainsActionCode(int action_code)
            {
                return this.required_actions_.Contains(action_code);
            }

            public const int kNothing = -1;

            private List<int> required_actions_;
        }
    }
}
