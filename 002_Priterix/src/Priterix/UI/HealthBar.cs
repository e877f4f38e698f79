/*
 * Shows a pooled health bar for one HealthComponent: it follows the component's changes as a fill
 * ratio and returns itself to the pool on death.
 */
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Pool;
using Priterix.Effect;

namespace Priterix.UI{
public class HealthBar : MonoBehaviour{
    [SerializeField]private Image HPImage;
    private HealthComponent healthComp_;
    
    /// <summary>
    /// Pool acquire hook: a reused bar starts full and renders with the UI camera.
    /// </summary>
    public void OnAcquired(object sender, object parameter){
        HPImage.fillAmount = 1f;
        GetComponent<Canvas>().worldCamera = UIParliament.sSingleton.pUICamera;
    }

    public void SetHealthComponent(HealthComponent component){
        healthComp_ = component;
        healthComp_.OnParametersChanged += OnValueChanged;
        healthComp_.OnDie += Destroy;
    }

    private void Destroy(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint){
        // Both handlers are removed so a reused bar is not driven by its former owner.
        ObjectPool.sSingleton.ReleaseInstance(gameObject);
        healthComp_.OnDie -= Destroy;
        healthComp_.OnParametersChanged -= OnValueChanged;
    }
    

    public void OnValueChanged(HealthComponent comp){
        HPImage.fillAmount = healthComp_.GetHealthRatio();
    }
}
}
