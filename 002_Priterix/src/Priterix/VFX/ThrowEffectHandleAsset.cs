/*
 * Prefab handle that carries its own list of state/length pairs. After every forced clone it
 * assigns that list to the clone's ThrowEffect, so handles sharing one prefab can use different
 * throw states.
 */
using System.Collections.Generic;

using UnityEngine;

using Valrarel;
using Valrarel.Handle;

using Priterix.VFX.Throw;

namespace Priterix.VFX
{
    public class ThrowEffectHandleAsset : PrefabHandle
    {
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<ThrowStateLengthPair> states_;

        public List<ThrowStateLengthPair> pStates
        {
            get { return states_; }
            set { states_ = value; }
        }

        public override GameObject ForceClonePrefab()
        {
            GameObject instance = base.ForceClonePrefab();
            if (instance == null)
            {
                return null;
            }
            // The clone must carry a ThrowEffect; otherwise GetComponent returns null and the next
            // line throws.
            ThrowEffect throw_effect = instance.GetComponent<ThrowEffect>();
            // The list reference itself is assigned, so every clone from this handle shares one
            // list instance.
            throw_effect.pStates = states_;
            return instance;
        }
    }
}
