/*
 * Holds an explode component field; its acquisition callback does nothing.
 */
using UnityEngine;
using Priterix.Common;

public class LucyShootableExplotion : MonoBehaviour
{
	ExplodeComponent				explode_;



    public void OnAcquired(object sender, object parameters)
    {
    }
}
