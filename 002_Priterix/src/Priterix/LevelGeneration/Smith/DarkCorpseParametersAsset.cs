/*
 * Inspector asset listing enemy instantiator handles paired with counts; GetRandomEnemyCountPair
 * returns one of these pairs, chosen through RandomUtility.
 */
using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;
using System.Collections.Generic;
using UnityEngine;


namespace Priterix.LevelGeneration.Smith
{
    public class DarkCorpseParametersAsset : ScriptableObject
    {
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<InstantiatorHandleCountPair> spawnable_enemies_;

        public InstantiatorHandleCountPair GetRandomEnemyCountPair()
        {
            return RandomUtility.GetRandomItem(spawnable_enemies_);
        }
    }
}
