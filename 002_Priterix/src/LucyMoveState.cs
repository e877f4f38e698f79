/*
 * Chooses Lucy's move animation: while she is in focus it plays FocusStand with no facing,
 * otherwise Move with four-direction facing.
 */
using UnityEngine;
using Priterix.Player;
using ZenraRen;
using Priterix;

public class LucyMoveState : PlayerMoveState {

	public LucyMoveState ()
	{
	}

	protected override string GetAnimationStateName ()
	{
		// player_ must be a Lucy; otherwise the as cast yields null and the call throws.
		if ((player_ as Lucy).isInFocus()) {
			return "FocusStand";
		} else {
			return "Move";
		}
	}

	protected override FaceDirectionMode GetAnimationFaceDirectionMode(){
		if ((player_ as Lucy).isInFocus())
			return FaceDirectionMode.None;
		else
			return FaceDirectionMode.FourDirection;
	}

}
