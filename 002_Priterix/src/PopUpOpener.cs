/*
 * Shows the assigned popup object when the pointer enters this object.
 */
using UnityEngine;

public class PopUpOpener : MonoBehaviour
{
    public GameObject PopUP;

    public void OnMouseEnter()
    {
		Debug.Log("ENTER");
        PopUP.gameObject.SetActive(true);
    }
}
