/*
 * Serialized settings for a track group: an entity index and a make-it-child flag, with the flag
 * defaulting to true.
 */
using UnityEngine;
using Valrarel;

namespace Priterix.ThirdParties.CinemaDirector
{
    public class RuntimeActorTrackGroup : MonoBehaviour
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        [SerializeField]
        private int entity_index_;

        [SerializeField]
        private bool make_it_child_;
#pragma warning restore 0649

        /// <summary>
        /// Sets the default before Unity deserializes, so new components start with the flag on.
        /// </summary>
        public RuntimeActorTrackGroup()
        {
            make_it_child_ = true;
        }

        public int pEntityIndex { get { return entity_index_; } }
        public bool pMakeItChild { get { return make_it_child_; } }
    }
}
