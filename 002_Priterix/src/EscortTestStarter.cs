/*
 * Starts a one-time escort, with no callbacks, of the assigned escortee toward this object on the
 * first frame an escortee is set, then disables itself.
 */
using Priterix.AI;
using UnityEngine;

public class EscortTestStarter : MonoBehaviour
{
    [SerializeField]
    private EscorteeComponent escortee_ = null;

    private void Update()
    {
        if (escortee_ != null)
        {
            escortee_.Escort(this.transform, null, null, null, true);
            this.enabled = false;
        }
    }
}
