/*
 * Every frame, in edit mode too, enables each listed sprite renderer only while its horizontal
 * distance from center_ is at most enable_limit_.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DistanceSpriteDisabelerComponent : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] to_disable_spritse_;

    [SerializeField]
    private Transform center_;

    [SerializeField]
    private float enable_limit_;

    void Update()
    {
        for(int i =0; i< to_disable_spritse_.Length; i++)
        {
            // Only x is compared. With a limit of 10, a sprite 12 units to the left is hidden
            // whatever its y.
            float distanceX = Mathf.Abs( to_disable_spritse_[i].transform.position.x - center_.position.x);

            if(distanceX > enable_limit_)
            {
                to_disable_spritse_[i].enabled = false;
            }
            else
            {
                to_disable_spritse_[i].enabled = true;
            }
        }
    }
}
