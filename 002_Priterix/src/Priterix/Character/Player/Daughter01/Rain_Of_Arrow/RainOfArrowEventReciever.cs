/*
 * Sits under a falling arrow and passes its end-of-impact animation event up to the parent
 * ArrowRainArrow.
 */
using UnityEngine;

namespace Priterix.Character.Player.Daughter01.Rain_Of_Arrow
{
    public class RainOfArrowEventReciever : MonoBehaviour {

        ArrowRainArrow arrow;

	    void Awake () {
            arrow = GetComponentInParent<ArrowRainArrow>();
	    }
	
	    public void OnAnimationOver () {
            arrow.AnimationEvent_ExplosionDone();
	    }
    }
}
