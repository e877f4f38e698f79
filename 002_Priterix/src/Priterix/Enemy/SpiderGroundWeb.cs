/*
 * Pooled ground web that slows players. The pool callbacks create its list once, reset its timer
 * on acquire and end its effects on release. Update returns it to the pool after duration_.
 * Trigger enter and exit add or end a MoveSpeed stat modifier effect on each PlayerBase collider
 * that touches the web.
 */
using UnityEngine;
using System.Collections.Generic;

using Valrarel;
using Valrarel.Pool;
using Valrarel.Data;
using Priterix.Effect;
using Priterix;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.Utilities;

namespace Priterix.Enemy {
    public class SpiderGroundWeb : MonoBehaviour {
        [SerializeField]
        private float duration_;

        [SerializeField]
        private StatModifier stat_modifier_;

        /// <summary>
        /// Pairs each player with the effect this web applied, so exit or release can end that
        /// exact effect.
        /// </summary>
        private List<Pair<Player.PlayerBase, Effect.StatModifierEffect>> m_playerEffects;
        private float m_currentDuration;

        public void Pool_OnCreated_EventHandler(System.Object sender, System.Object parameter) {
            m_playerEffects = new List<Pair<PlayerBase, StatModifierEffect>>();
        }

        public void Pool_OnAcquired_EventHandler(System.Object sender, System.Object parameter) {
            m_currentDuration = 0.0f;
            enabled = true;
        }

        public void Pool_OnReleasing_EventHandler(System.Object sender, System.Object parameter) {
            enabled = false;

            for (int i = 0; i < m_playerEffects.Count; i++) {
                // Setting the duration to 0 ends each effect still applied, so players do not stay
                // slowed after the web is gone.
                m_playerEffects[i].pPair2.SetDuration(0.0f);
            }
            m_playerEffects.Clear();
        }

        private void Update() {
            m_currentDuration += Time.pEnemy.pDeltaTime;
            if (m_currentDuration >= duration_) {
                ObjectPool.sSingleton.ReleaseInstance(gameObject);
            }
        }

        public void Trigger_OnEnter_EventHandler(System.Object sender, System.Object parameter) {
            PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
            if (player == null) {
                return;
            }

            // The effect lasts the full duration_ counted from entry, not the web's remaining
            // time; exit or release cuts it short. Each enter adds a new pair.
            StatModifierEffect effect = new StatModifierEffect(duration_, stat_modifier_.Clone(), Stat.StatEnum.MoveSpeed);
            m_playerEffects.Add(new Pair<PlayerBase, StatModifierEffect>(player, effect));

            player.pMainEffectReceiver.ApplyEffect(effect);
        }

        public void Trigger_OnExit_EventHandler(System.Object sender, System.Object parameter) {
            PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
            if (player == null) {
                return;
            }

            for (int i = 0; i < m_playerEffects.Count; i++) {
                // Only the first pair found for this player is ended and removed.
                if (m_playerEffects[i].pPair1 == player) {
                    m_playerEffects[i].pPair2.SetDuration(0.0f);
                    m_playerEffects.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
