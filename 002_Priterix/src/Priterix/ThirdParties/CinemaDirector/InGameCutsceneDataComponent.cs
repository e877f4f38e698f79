/*
 * Stores the start and finish transforms for an in-game cutscene, exposed read-only; the start
 * ones matter only when the wait sequence is skipped.
 */
using UnityEngine;
using Valrarel;

namespace Priterix.ThirdParties.CinemaDirector
{
    public class InGameCutsceneDataComponent : MonoBehaviour
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        [Tooltip("Start position is only used when jumping over wait sequence")]
        [SerializeField]
        private Transform[] start_positions_;
        [SerializeField]
        private Transform[] finish_positions_;
#pragma warning restore 0649

        public Transform[] pStartPositions { get { return start_positions_; } }
        public Transform[] pFinishPositions { get { return finish_positions_; } }
    }
}
