/*
 * Game manager state that shows the character upgrade menu on entry and hides it on exit. Its
 * other overrides are empty.
 */
using Priterix.King;
using Priterix.UI;
using ZenraRen;

public class GameManagerCharacterUpgradesVisibleState : State
{
	protected override void Enter( int event_code , object sender , params object[] event_parameters )
	{
		// The menu opens for the character last stored in the profile, so that value must be set
		// before this state is entered.
		PlayableCharacterUpgradeMenu.sSingleton.ShowMenu( ProfileDataComponent.sSingleton.pLastSelectedChar );
	}

	protected override void Exit( int event_code , object sender , params object[] event_parameters )
	{
		PlayableCharacterUpgradeMenu.sSingleton.HideMenu();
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
