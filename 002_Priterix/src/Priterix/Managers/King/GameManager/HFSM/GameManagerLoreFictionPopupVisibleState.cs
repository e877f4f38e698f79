/*
 * Menu-region state (id 49) that shows the lore fiction popup on entry and hides it on exit. No
 * menu opens it on LORE_FICTION_POPUP_SHOW, and LORE_FICTION_POPUP_HIDE leads back to No menu. Its
 * other overrides are empty.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;

namespace Priterix.Managers.King.GameManager.HFSM
{
	public class GameManagerLoreFictionPopupVisibleState : State
	{	
		public GameManagerLoreFictionPopupVisibleState()
		{
			
		}
		public override void CheckNotification (object sender, params object[] notification_parameters)
		{
		
		}
			
		protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
		{
		
		}
	
		protected override void Enter(int event_code, object sender, params object[] event_parameters)
		{
			Priterix.Objects.LoreFictionPopUp.sSingleton.HFSMCALL_Show();
		}
	
		protected override void Exit(int event_code, object sender, params object[] event_parameters)
		{
			Priterix.Objects.LoreFictionPopUp.sSingleton.HFSMCALL_Hide();
		}
			
		protected override void LateUpdate()
		{
			
		}
			
		protected override void Update()
		{
			
		}
	}
}
