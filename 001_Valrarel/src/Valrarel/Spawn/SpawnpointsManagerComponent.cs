/*
 * Picks spawn positions from a set of spawnpoint transforms, either cycling through them in order
 * or choosing at random, and scatters each position by a random offset. In the editor it draws a
 * wire sphere at every point.
 */
using UnityEngine;

namespace Valrarel.Spawn
{
    public class SpawnpointsManagerComponent : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        Transform[] m_spawnpoints;
        [SerializeField]
        bool m_inOrder;
        /// <summary>
        /// Advanced before use, so the first in-order pick is index 1, or 0 when there is a single
        /// point.
        /// </summary>
        int last_selected_point_index_ = 0;
        #endregion

        #region Methods
        public Vector3[] GetSpawnPositions(int count)
        {
            Vector3[] spawn_points = new Vector3[count];

            for (int i = 0; i < count; i++)
            {
                int index;
                if (m_inOrder)
                {
                    last_selected_point_index_ = (last_selected_point_index_ + 1) % m_spawnpoints.Length;
                    index = last_selected_point_index_;
                }
                else
                {
                    index = UnityEngine.Random.Range(0, m_spawnpoints.Length);
                }
                // Both x and y are drawn from [0, 1], so after normalizing, the offset always
                // points up and to the right. If both are zero, Normalize leaves a zero vector.
                Vector3 normal_spawn_point = new Vector3(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), 0.0f);
                normal_spawn_point.Normalize();

                // The spawnpoint's world x scale acts as the maximum offset distance; a scale of 2
                // places points up to 2 units away.
                float extra_position_scale = UnityEngine.Random.Range(0.0f, m_spawnpoints[index].lossyScale.x);

                spawn_points[i] = m_spawnpoints[index].position + extra_position_scale * normal_spawn_point;
            }

            return spawn_points;
        }

        // Gizmos
        void OnDrawGizmos()
        {
            for (int i = 0; i < m_spawnpoints.Length; i++)
                UnityEngine.Gizmos.DrawWireSphere(m_spawnpoints[i].position, 0.5f);
        }
        #endregion
    }
}
