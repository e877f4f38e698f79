/*
 * Parents the supplied GameObject to the player at its local origin, gives it the player as owner
 * and activates it, all from the constructor. On each Update it compares level time with startTime
 * plus the duration stat. Once that sum is passed, it asks the player's shrine effect controller
 * to remove this effect. DestroyEffect deactivates the object and releases it to the object pool.
 */
using UnityEngine;
using Priterix.Player;
using Pool = Valrarel.Pool;
using Priterix;
using Valrarel.Data;

namespace Priterix.Shrines {

    /// <summary>
    /// Spawns a GameObject that follows the player for the set duration. 
    /// Could be used for an FX.
    /// </summary>
    public class AdditiveGameObjectShrineEffect : ShrineEffect {
        private GameObject additiveObject;
        /// <summary>
        /// GetValue is read on every Update rather than cached, so a change to this stat changes
        /// the remaining time of an effect that is already running.
        /// </summary>
        private StatNodeReference duration;

        public AdditiveGameObjectShrineEffect(PlayerBase player,
            Sprite icon, GameObject additiveObject,
            StatNodeReference duration, ShrineTypeEnum shrine_type) : base(player, icon, shrine_type) {
            this.additiveObject = additiveObject;
            this.duration = duration;
            // CreateEffect needs additiveObject, so it must run after the fields above are
            // assigned.
            CreateEffect();
        }

        public override void DestroyEffect() {
            additiveObject.GetComponent<IActivatable>().Deactivate();
            // Deactivate runs before the release, so the object is switched off while it is still
            // parented to the player.
            Pool.ObjectPool.sSingleton.ReleaseInstance(additiveObject, false);
        }

        protected override void CreateEffect() {
            additiveObject.transform.parent = player_.transform;
            additiveObject.transform.localPosition = Vector3.zero;
            additiveObject.GetComponent<INeedsPlayerOwner>().setOwner(player_);
            additiveObject.GetComponent<IActivatable>().Activate();
        }

        public override void Update() {
            if (Time.pLevel.pTime > startTime + duration.GetValue())
                player_.pShrineEffectController.RemoveEffect(this);
        }
    }
}
