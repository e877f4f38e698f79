/*
 * Serializable pairing of an enemy character kind with the game object used as its corpse. It is
 * set by the constructor or by Unity serialization and exposed through read-only properties.
 */
using UnityEngine;

using Priterix.Enemy;

namespace Priterix.GameManager
{
    [System.Serializable]
    public class EnemyCorpseData
    {
        [SerializeField]
        private EnemyCharacterEnum enemy_character_enum_;

        [SerializeField]
        private GameObject corpse_game_object_;

        /// <summary>
        /// Stores both values as given, with no checks.
        /// </summary>
        public EnemyCorpseData(EnemyCharacterEnum enemy_character_enum, GameObject corpse_game_object)
        {
            enemy_character_enum_ = enemy_character_enum;
            corpse_game_object_ = corpse_game_object;
        }

        public EnemyCharacterEnum pEnemyCharacterEnum
        {
            get
            {
                return enemy_character_enum_;
            }
        }

        public GameObject pCorpseGameObject
        {
            get
            {
                return corpse_game_object_;
            }
        }
    }
}
