/*
 * Tracks a focus meter that fills through outside calls and, once full, drains every frame until
 * empty, switching between filling and depleting phases. Energy starts at zero in the Filling
 * state, and FillFocus adds energy only while Filling. Reaching the maximum raises the filled
 * event, tells the player and lights the HUD glow. Update spends depletionRatio per second of
 * player time through UseFocus, and emptying while Depleting reverses all of that. Initialize must
 * run first, since the player reference comes from it.
 */
using System;
using UnityEngine;

namespace Priterix {

    public class FocusComponent : PlayerEnergyComponent {

        /// <summary>
        /// Full is held only briefly, because onFocusFilled moves straight on to Depleting.
        /// </summary>
        protected enum FocusStates { Filling = 0, Full, Depleting };

        public event Action OnFocusFilledEvent;
        public event Action OnFocusEmptiedEvent;

        protected FocusStates currentState;

        public Valrarel.Data.StatNodeReference depletionRatio;

        public override void Initialize() {
            base.Initialize();
            // Subtracting the maximum clamps to zero, emptying the meter whatever it held.
            this.ChangePlayerEnergy(-this.maxEnergyStat.GetValue());

            this.currentState = FocusStates.Filling;
        }

        public Boolean isInFocus {
            get {
                return this.currentState == FocusStates.Depleting;
            }
        }

        void Start() {

        }

        protected void Update() {
            // This drain also runs while Filling, so fills must outpace it. For example, a ratio
            // of 20 and a maximum of 100 empty a full meter in 5 seconds of player time.
            this.UseFocus(depletionRatio.GetValue() * global::Time.pPlayer.pDeltaTime);
        }

        public virtual void UseFocus(float value) {
            // Zero or negative amounts, including those from a negative depletion ratio, change
            // nothing.
            if(value <= 0)
                return;

            ChangePlayerEnergy(-value);
            if(this.m_energyPoint <= 0 && currentState == FocusStates.Depleting) {
                onFocusEmptied();
            }
        }

        public virtual void FillFocus(float value) {
            if(value <= 0)
                return;
            if(this.currentState != FocusStates.Filling)
                return;

            this.ChangePlayerEnergy(value);

            if(this.m_energyPoint >= this.maxEnergyStat.GetValue()) {
                this.currentState = FocusStates.Full;
                this.onFocusFilled();
            }
        }

        protected void onFocusFilled() {
            // The state changes before the event is raised, so listeners already see isInFocus as
            // true.
            this.currentState = FocusStates.Depleting;
            if(OnFocusFilledEvent != null) {
                OnFocusFilledEvent();
            }
            this.m_player.OnEnergyFilled();
            this.PlayHUDEffect();
        }
        protected void onFocusEmptied() {
            this.currentState = FocusStates.Filling;
            if(OnFocusEmptiedEvent != null) {
                OnFocusEmptiedEvent();
            }
            this.m_player.OnEnergyDepleted();
            this.HideHUDEffect();
        }

        public virtual void PlayHUDEffect() {
            this.m_player.pHUDStaminaGlow = true;
        }
        public virtual void HideHUDEffect() {
            this.m_player.pHUDStaminaGlow = false;
        }
    }

}
