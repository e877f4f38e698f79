/*
 * Applies its effect package, using damage_value_ as the damage, to any player whose collider
 * reports a stay event in the trigger. It fires on every stay event, so the effect repeats for as
 * long as the player stays.
 */
using UnityEngine;

using Priterix;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Utilities;

namespace Priterix.Hazard {
  public class PoisonAreaHazard : MonoBehaviour,IDamageOwner {
    [SerializeField]
    EffectAssetPackage m_effectPackage;

    [SerializeField]
    Valrarel.RangeValue damage_value_;

    public void Trigger_OnStay_EventHandler(object sender, object parameter) {
      PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
      if (player == null) {
        return;
      }
      // The effect goes to the player's main effect receiver rather than to a component on the
      // reporting collider.
      player.pMainEffectReceiver.ApplyEffectPackage(m_effectPackage,
        EffectUtility.CommonEffectAdapter(this, null, damage_value_, Vector2.zero, 0.0f, null));
    }

    public DamageOwnerCategoryEnum GetOwnerType() {
      return DamageOwnerCategoryEnum.Hazard;
    }

    public MonoBehaviour GetMainComponent() {
      return this;
    }
  }
}
