/*
 * The ground area of a rain of arrows, which damages everything in a circle each time it is
 * pulsed. OnCreated builds the layer mask and caches the Animator and the sound handler. RainStart
 * stores the player, the owning cast and the radius, and starts the ground animation.
 * StartAnimationOver switches to the looping animation. RainOfArrow calls Pulse repeatedly while
 * the cast lasts. RainOver stops the animation, returns the object to the pool and stops the rain
 * sound.
 */
using Valrarel.Data;
using Valrarel.Handle;
using System.Collections.Generic;
using UnityEngine;

using Valrarel.Pool;
using Priterix.Effect;
using Priterix.TimeScale;
using Priterix.CameraManager;

namespace Priterix.Character.Player.Daughter01.Rain_Of_Arrow
{
    public class RainOfArrowAOE : MonoBehaviour {
        float radius_;

        RainOfArrow roa_;

        Priterix.Player.PlayerBase player_;

        [SerializeField] private List<CombatLayer> m_sensibleLayers;
        private int m_sensibleLayersMask;

        [SerializeField] private DamageEffectAsset damage;

        private Animator animator_;
        private Priterix.Player.PlayerFMODEventHandler player_fmod_handler_;

        public void OnCreated(System.Object sender, System.Object parameter) {
            UpdateSensibleLayersMask();
            animator_ = GetComponent<Animator>();
            player_fmod_handler_ = GetComponent<Priterix.Player.PlayerFMODEventHandler>();
        }
	
        public void RainStart(Priterix.Player.PlayerBase player, RainOfArrow roa, float radius) {
            player_ = player;
            roa_ = roa;
            radius_ = radius;

            animator_.Play("RainOfArrowGroundEffectStart");
        }

        public void StartAnimationOver() {
            animator_.Play("RainOfArrowGroundEffectLoop");
        }

        public void Pulse() {
            // The circle is centred on this object, which RainOfArrow moves to the target right
            // after calling RainStart. Only colliders on the sensible layers are returned.
            var overlaps = Physics2D.OverlapCircleAll(transform.position, radius_, m_sensibleLayersMask);
            CameraShakeComponent.sSingleton.AttackShake(
                CameraShakeTypeEnum.Random,
                1.0f,
                0.045f,
                3.0f
            );
            // Every pulse shakes the camera once, even when nothing is in range.
            foreach(var overlap in overlaps) {
                var eff_rec = overlap.GetComponentInChildren<EffectReceiver>();
                if (eff_rec != null)
                {
                    // Each receiver found takes half the player's SecondaryAttackDamage per pulse.
                    // For example, a stat of 40 deals 20 on every pulse. A fresh effect is created
                    // for each receiver.
                    var dmg_eff = damage.CreateEffect(player_, player_.pStatsComponent.FindStat(Stat.StatEnum.SecondaryAttackDamage).GetValue() / 2.0f, null, Vector2.zero, 0f);
                    eff_rec.ApplyEffect(dmg_eff);
                }
            }
        }

        private void UpdateSensibleLayersMask() {
            m_sensibleLayersMask = 0;
            // The mask is the OR of the bits of each configured layer. An empty list leaves it 0,
            // so Pulse finds no colliders.
            for(var i = 0; i < m_sensibleLayers.Count; ++i) {
                m_sensibleLayersMask |= Layers.CombatLayerToInt(m_sensibleLayers[i]);
            }
        }

        public void RainOver() {
            animator_.Stop();
            // The object goes back to the pool before the stop sound is triggered through its
            // cached handler.
            ObjectPool.sSingleton.ReleaseInstance(gameObject);
            player_fmod_handler_.FMODEvent_Player02_RainOfArrowStop();
        }
    }
}
