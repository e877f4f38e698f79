/*
 * Chooses which orb clip to play from a focus fraction, splitting the span between valueStart and
 * valueEnd into four equal levels, and checks the current layer-0 state first so a clip already
 * running is not restarted.
 */
using UnityEngine;

public class OrbAnimatorManager : MonoBehaviour
{
	[SerializeField]
	Animator animator_;
	[SerializeField]
	[Range(0.0f, 1.0f)]
	float valueStart;
	[Range(0.0f, 1.0f)]
	[SerializeField]
	float valueEnd;
	[SerializeField]
	string finalAnimationName;

	string[] animationNames = { "Empty"
					, "FocusOrb - Level 01"
					, "FocusOrb - Level 02"
					, "FocusOrb - Level 03"
					, "FocusOrb - Activating" };

	public void updateOrbAnimation(float normalizedFocus)
    {
		// At or above valueEnd the activating clip plays, unless the orb is already in it or in
		// the final clip.
		if(normalizedFocus >= valueEnd)
        {
			if (!animator_.GetCurrentAnimatorStateInfo(0).IsName(finalAnimationName))
			{
				if (!animator_.GetCurrentAnimatorStateInfo(0).IsName(animationNames[4]))
				{
					animator_.Play(animationNames[4]);
				}
			}
		}
        else if (normalizedFocus <= valueStart)
        {
			if(!animator_.GetCurrentAnimatorStateInfo(0).IsName(animationNames[0]))
			{
				animator_.Play(animationNames[0]);
			}
		}
        else
        {
			// Example: start 0.2, end 0.6 and fraction 0.45 give floor(0.25 / 0.1) = 2, so
			// "FocusOrb - Level 02" plays.
			int index = Mathf.FloorToInt((normalizedFocus - valueStart) / ((valueEnd - valueStart) / 4.0f));
			if(!animator_.GetCurrentAnimatorStateInfo(0).IsName(animationNames[index]))
			{
				animator_.Play(animationNames[index]);
			}

		}
	}

	public void PlayCompeletOrbLoop()
    {
		animator_.Play(finalAnimationName);
    }

}
