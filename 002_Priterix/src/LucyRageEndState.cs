/*
 * Plays Lucy's FocusEnd animation and keeps her four-direction facing locked while the rage-end
 * state lasts; Exit unlocks it. Event 11 then returns LucyHFSM to NormalForm.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Player;

#region Lucy RageEnd
public class LucyRageEndState : State
{

	private Lucy lucy;

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters){
		lucy.pAnimation.Play ("FocusEnd", FaceDirectionMode.None);
		lucy.mFaceFourDirectionComponent.Lock ();
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters){
		base.Exit (event_code, sender, event_parameters);
		lucy.mFaceFourDirectionComponent.Unlock ();
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		lucy = pGameObjectTransform.GetComponent<Lucy>();
	}
}
#endregion
