/*
 * Slows players while they are inside the web. On entry a player gets a MoveSpeed stat modifier
 * effect with unbounded duration, and the web keeps a player and effect pair so that it can end
 * the effect by setting its duration to zero when the player leaves or when the web goes back to
 * the pool. The pair list is created once per pooled object and cleared on release.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using FMODUnity;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Sound;
using Priterix.Utilities;
using Priterix.LevelGeneration;

namespace Priterix.Hazard
{
	public class SpiderWeb : MonoBehaviour
	{
		/// <summary>
		/// Pairs each player inside with the effect applied to them; on exit only the first pair
		/// for that player is ended and removed.
		/// </summary>
		private List<Pair<PlayerBase, StatModifierEffect>> m_playerEffect;
        private float duration_;
        [SerializeField]
        private Valrarel.Data.StatModifier stat_modifier_;

		public void Pool_OnCreated_EventHandler(object sender, object parameter) {
            m_playerEffect = new List<Pair<PlayerBase, StatModifierEffect>>();
		}

		public void Pool_OnReleasing_EventHandler(object sender, object parameter) {
			for(int i = 0; i < m_playerEffect.Count; ++i) {
				// Setting the duration to zero ends the slow for anyone still inside when the web
				// is released.
				m_playerEffect[i].pPair2.SetDuration(0f);
			}
			m_playerEffect.Clear();
		}

		public void Pool_OnAcquired_EventHandler(object sender, object parameter) {
            // float.MaxValue keeps the slow in place until exit or release ends it.
            duration_ = float.MaxValue;
		}

        public void Trigger_OnEnter_EventHandler(object sender, object parameter) {
            PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
            if(player == null) {return;}
            // Each entry builds a new effect from its own Clone of the serialized modifier.
            StatModifierEffect effect = new StatModifierEffect(duration_, stat_modifier_.Clone(), StatEnum.MoveSpeed);
            m_playerEffect.Add(new Pair<PlayerBase, StatModifierEffect>(player, effect));
            player.pMainEffectReceiver.ApplyEffect(effect, false);
        }

        public void Trigger_OnExit_EventHandler(object sender, object parameter) {
            PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
            if(player == null) {return;}
            for(int i = 0; i < m_playerEffect.Count; ++i) {
				if(m_playerEffect[i].pPair1 == player) {
					m_playerEffect[i].pPair2.SetDuration(0f);
					m_playerEffect.RemoveAt(i);
					break;
				}
			}
		}
	}
}
