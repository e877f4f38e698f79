/*
 * Serves as the base for mini-boss enemies. Each time the components are initialized, it takes a
 * health bar from hpBarHandle, renders the bar's canvas with the UI camera and binds the bar to
 * the enemy's health component.
 */
using UnityEngine;

using ZenraRen;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.UI;
using Priterix.Enemy;
using Priterix.MiniBoss;

namespace Priterix.MiniBoss
{
    public class MiniBossBase : EnemyBase
    {
        [SerializeField]
        protected PrefabHandle hpBarHandle;

        public MiniBossBase()
            : base()
        {

        }

        protected override void InitializeComponentsEverytime()
        {
            base.InitializeComponentsEverytime();

            HealthBar hpBar = hpBarHandle.AcquireInstance(false).GetComponent<HealthBar>();
            hpBar.GetComponent<Canvas>().worldCamera = Priterix.UI.UIParliament.sSingleton.pUICamera;
            hpBar.SetHealthComponent(pHealthComponent);
        }
    }
}
