using UnityEngine;

public class dalvonexTestComponent : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
        }
    }
}
