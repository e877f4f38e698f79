/*
 * Game manager state that opens the character select menu on entry and hides it on exit. The
 * update, late-update and notification overrides are empty.
 */
using Priterix.UI;
using Priterix.Morta;
using ZenraRen;
using Valrarel.Messaging;

public class GameManagerCharacterSelectMenuVisibleState : ZenraRen.State
{
	protected override void Enter( int event_code , object sender , params object[] event_parameters )
	{
		// event_parameters must hold a boxed int (or int-backed enum) at index 0, read as the
		// place, and a System.Action or null at index 1. Anything else fails the casts with
		// InvalidCastException.
		CharacterSelectMenu.sSingleton.HFSMCALL_ShowCharacterSelectMenu( ( MortaPlacesEnum ) ( int ) event_parameters[ 0 ] , ( System.Action ) event_parameters[ 1 ] );
	}

	protected override void Exit( int event_code , object sender , params object[] event_parameters )
	{
		CharacterSelectMenu.sSingleton.HFSMCALL_HideCharacterSelectMenu();
	}

	protected override void BeforeFirstUpdate( int event_code , object sender , params object[] event_parameters )
	{
	}

	protected override void Update()
	{
	}

	protected override void LateUpdate()
	{
	}

	#region IHermesMessageReciever

	public override void CheckNotification( object sender , params object[] notification_parameters )
	{
	}

	#endregion
}
