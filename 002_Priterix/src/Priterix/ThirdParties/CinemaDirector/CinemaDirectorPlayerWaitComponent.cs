/*
 * Marker component that holds an inspector-assigned array of start Transforms and exposes it
 * read-only through pStartPositions.
 */
using Valrarel;
using UnityEngine;
using UnityEngine.Events;
using Priterix.Narrative;

namespace Priterix.ThirdParties.CinemaDirector
{
    [LightComponent]
    public class CinemaDirectorPlayerWaitComponent : MonoBehaviour
    {
        [SerializeField]
        private Transform[] start_positions_;

        public Transform[] pStartPositions
        {
            get
            {
                return start_positions_;
            }
        }
    }
}
