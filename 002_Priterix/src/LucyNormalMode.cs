/*
 * Watches Lucy's focus while the normal form is active. Once focus fills, it pushes event 146,
 * which LucyHFSM maps from NormalForm to RageStart. The handler is added on the first update and
 * removed on exit.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;

#region Lucy normal mode
public class LucyNormalMode : State
{
	private	Lucy	lucy;
	private float lastTrapTime;

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}
		
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		lucy.FocusComponent.OnFocusFilledEvent += OnFocusFilled;
	}

	private void OnFocusFilled(){
		lucy.pHFSM.PushEvent (146, this, null);
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		lucy.FocusComponent.OnFocusFilledEvent -= OnFocusFilled;
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		// Both the handler subscription and the unsubscription use lucy, so this must run first.
		lucy = pGameObjectTransform.GetComponent<Lucy>();
	}
}
#endregion
