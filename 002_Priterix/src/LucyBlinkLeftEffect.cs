/*
 * Plays the "EvadeFading" clip from its start on a directional animator, turned to face Lucy's
 * current facing direction.
 */
using UnityEngine;
using Priterix.Animation;

public class LucyBlinkLeftEffect : MonoBehaviour
{
	[SerializeField]
	DirectionalAnimationComponent				animator_;

	public void Init(Priterix.Player.Lucy lucy)
    {
		animator_.pFaceDirection.SetDirection(lucy.mFaceFourDirectionComponent.pDirectionVector);
		animator_.Play("EvadeFading", 0.0f);
		
    }
}
