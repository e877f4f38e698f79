/*
 * Holds a state name that EntityAnimationHandler matches against clip names.
 */
using UnityEngine;

namespace Priterix.Narrative
{
    public class EntityAnimationState : MonoBehaviour
    {

        [SerializeField]
        string state_name_;

        public string pStateName
        {
            get { return state_name_; }
        }



    }
}
