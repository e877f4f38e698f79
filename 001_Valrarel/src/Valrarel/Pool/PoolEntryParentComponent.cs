/*
 * Sits on a pool entry's container object and holds the number of instances the entry cloned minus
 * those it destroyed.
 */
namespace Valrarel.Pool
{
    using UnityEngine;

    public class PoolEntryParentComponent : MonoBehaviour
    {
        public int pCurrentCount
        {
            get
            {
                return this.current_count_;
            }

            set
            {
                this.current_count_ = value;
            }
        }

        [SerializeField]
        private int current_count_;
    }
}
