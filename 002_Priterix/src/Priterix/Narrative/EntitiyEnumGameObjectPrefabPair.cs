/*
 * Binds an EntityEnum value to a prefab GameObject as one serializable pair.
 */
using UnityEngine;

using Valrarel;

namespace Priterix.Narrative
{
    [System.Serializable]
    public class EntitiyEnumGameObjectPrefabPair : Pair<EntityEnum, GameObject>
    {
        public EntitiyEnumGameObjectPrefabPair(EntityEnum entity_enum, GameObject prefab_game_object) : base(entity_enum, prefab_game_object) { }
    }
}
