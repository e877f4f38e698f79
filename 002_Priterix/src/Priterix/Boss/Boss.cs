/*
 * Gives a boss a health bar each time its components initialize: the bar is acquired, rendered
 * through the UI camera and bound to this boss's health.
 */
using Priterix.Enemy;

namespace Priterix.Boss
{
	public class Boss : EnemyBase 
	{
		[UnityEngine.SerializeField]
		protected Valrarel.Handle.PrefabHandle hpBarHandle;
		
		protected override void InitializeComponentsEverytime()
		{
			base.InitializeComponentsEverytime();

			var hpBar = hpBarHandle.AcquireInstance().GetComponent<Priterix.UI.HealthBar>();
			hpBar.GetComponent<UnityEngine.Canvas>().worldCamera = Priterix.UI.UIParliament.sSingleton.pUICamera;
			hpBar.SetHealthComponent(pHealthComponent);
		}
	} 
}
