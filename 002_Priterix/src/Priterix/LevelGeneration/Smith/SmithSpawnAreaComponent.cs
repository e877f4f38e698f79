/*
 * Marks a circular spawn region of the given radius around its transform, used by
 * EnemySpawnAreaComponent to place enemies.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Smith
{
    public class SmithSpawnAreaComponent : MonoBehaviour
    {
        [SerializeField]
        private float radius_;
        public float pRadius { get { return radius_; } set { radius_ = value; } }
    }
}
