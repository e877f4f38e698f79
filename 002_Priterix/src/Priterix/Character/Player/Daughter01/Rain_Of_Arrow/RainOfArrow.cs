/*
 * Runs one cast of the rain of arrows. Shoot starts two coroutines that share shotCount, isOver
 * and the pooled AOE instance. Rain spawns amount arrows at random points around the target,
 * spaced duration/amount seconds apart. ApplyDamage pulses the AOE and drains the player's focus
 * every damageStep seconds until isOver is set. FinishRain ends the cast and releases the AOE. If
 * the player's focus empties first, OnPlayerFocusEnded pushes shotCount to amount, so the Rain
 * loop exits at its next check and finishes the cast early.
 */
using Valrarel.Data;
using Valrarel.Handle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Valrarel.Pool;
using Priterix.Effect;
using Priterix.TimeScale;

namespace Priterix.Character.Player.Daughter01.Rain_Of_Arrow
{
    public class RainOfArrow : MonoBehaviour {

        Vector2 target_;
        [SerializeField] StatNodeReference radius;

        float startPosition_;

        Transform m_transform;

        [SerializeField] float speed_ = 0.0f;

        [SerializeField] StatNodeReference amount;
        [SerializeField] StatNodeReference duration;
        [SerializeField] float damageStep = 0.0f;

        [SerializeField] PrefabHandle m_shootable;
        [SerializeField] PrefabHandle m_AOE;
        GameObject AOE_;

        bool startFalling = false;
        float startTime = 0.0f;
        int shotCount = 0;

        Priterix.Player.PlayerBase player_;

        bool isOver = false;

        void Awake() {
            m_transform = gameObject.transform;
        }

        public void Shoot(float startPositionY, Vector2 target, Priterix.Player.PlayerBase player) {
            startPosition_ = startPositionY;
            target_ = target;
            player_ = player;
            shotCount = 0;

            // The delay between arrows spreads them over the whole duration. For example, a
            // duration of 3 and an amount of 6 give 0.5 seconds per arrow.
            StartCoroutine(Rain(duration.GetValue() / amount.GetValue()));

            AOE_ = m_AOE.AcquireInstance();

            AOE_.GetComponent<RainOfArrowAOE>().RainStart(player, this, radius.GetValue());

            AOE_.transform.position = target_;

            isOver = false;

            // The subscription lets an emptied focus bar cut the rain short. FinishRain and
            // OnPlayerFocusEnded both remove it.
            player_.GetComponent<FocusComponent>().OnFocusEmptiedEvent += OnPlayerFocusEnded;

            // The first pulse and focus drain happen immediately, in the same frame as Shoot,
            // before any arrow lands.
            StartCoroutine(ApplyDamage());

        }

        IEnumerator Rain(float delay) {

            while (shotCount < amount.GetValue()) {
                GameObject shootableGameObject = m_shootable.AcquireInstance();
                // x and y are each drawn within ±radius of the target, so arrows land in a square
                // of side 2×radius, not in the circle the AOE damages.
                float x = Random.Range(target_.x - radius.GetValue(), target_.x + radius.GetValue());
                float y = Random.Range(target_.y - radius.GetValue(), target_.y + radius.GetValue());
                // The arrow starts at the same x it lands on, so it falls vertically. Each arrow's
                // speed is jittered by ±0.5 around speed_.
                shootableGameObject.GetComponent<ArrowRainArrow>().Shoot(new Vector3(x, startPosition_), new Vector3(x, y), Random.Range(speed_ - 0.5f, speed_ + 0.5f));
                shotCount++;
                yield return new WaitForSeconds(delay);

            }

            // This is reached one delay after the last arrow. With 6 arrows at 0.5 s they are
            // spawned at 0 to 2.5 s and the rain finishes at 3.0 s, which equals the duration.
            FinishRain();

        }

        IEnumerator ApplyDamage() {
            // isOver is checked only when the coroutine wakes, so the loop stops at the first wake
            // after FinishRain.
            while (!isOver) {
                AOE_.GetComponent<RainOfArrowAOE>().Pulse();
                // The player must be a Linda; for any other PlayerBase the cast yields null and
                // this line throws. Focus is spent once per pulse, not per arrow.
                player_.GetComponent<FocusComponent>().UseFocus((player_ as Priterix.Player.Linda).getLindaSpecificStat(Priterix.Player.LindaStatsEnum.ROAFocusUse).GetValue());
                yield return new WaitForSeconds(damageStep);
            }
        }

        void FinishRain() {

            isOver = true;
            // Unsubscribing again after OnPlayerFocusEnded already did is harmless, because
            // removing a handler that is not attached does nothing.
            player_.GetComponent<FocusComponent>().OnFocusEmptiedEvent -= OnPlayerFocusEnded;
            AOE_.GetComponent<RainOfArrowAOE>().RainOver();
        }

        void OnPlayerFocusEnded() {
            player_.GetComponent<FocusComponent>().OnFocusEmptiedEvent -= OnPlayerFocusEnded;
            // Jumping the count to the total ends the spawn loop at its next check, which then
            // calls FinishRain as usual.
            shotCount = (int)amount.GetValue();
        }


    }
}
