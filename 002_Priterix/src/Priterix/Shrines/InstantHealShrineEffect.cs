using UnityEngine;
using Pool = Valrarel.Pool;
using Priterix.Player;
namespace Priterix.Shrines {

    /// <summary>
    /// Fully heals HP and energy. Instant, so effect deletes itself on the controller's first update after it is added.
    /// </summary>
    public class InstantHealShrineEffect : ShrineEffect {
        public InstantHealShrineEffect(PlayerBase player,
            Sprite icon, ShrineTypeEnum shrine_type) : base(player, icon, shrine_type) {
            CreateEffect();
        }

        public override void DestroyEffect() { }

        protected override void CreateEffect() {
            player_.pHealth.FillPointToMax();
            player_.pPlayerEnergyComponent.FillPlayerEnergyToMax();
        }

        public override void Update() {
            player_.pShrineEffectController.RemoveEffect(this);
        }
    }
}
