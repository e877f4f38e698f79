/*
 * Serializable inspector options naming which MimicManorHandleAction to perform around a manor
 * handle push and around its pop; SetHomeManagerHandleCinemaActorAction reads both through
 * read-only properties.
 */
using System;
using UnityEngine;

namespace Priterix.ThirdParties.CinemaDirector
{
    [Serializable]
    public class ManorHandlePushPopOptions
    {
        [SerializeField]
        private MimicManorHandleAction on_push_mimic_action_;
        [SerializeField]
        private MimicManorHandleAction on_pop_mimic_action_;

        public MimicManorHandleAction pOnPushMimicAction
        {
            get
            {
                return on_push_mimic_action_;
            }
        }

        public MimicManorHandleAction pOnPopMimicAction
        {
            get
            {
                return on_pop_mimic_action_;
            }
        }
    }
}
