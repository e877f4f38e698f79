/*
 * Runs the player's HUD. InitializePlayerHUD binds it to a PlayerBase: it subscribes to health,
 * energy, ability, rune and shrine events and to level and XP stat callbacks, and it hands the
 * player on to the relic and ability child HUDs. Events then push values into sliders, icons and
 * animators. Update toggles the stamina glow and rebuilds the stat debug text only after a stat
 * invalidates it. Disable and FinalizeForPool each undo part of that binding, and visibility
 * follows is_visible_, which starts false.
 */
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Pool;
using Valrarel.Data;
using Priterix.DivineRelic;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.GameManager;
using Priterix.Effect;
using Priterix.Rune;
using Priterix.Stat;
using Priterix.Shrines;
using System.Text;
using Valrarel.Utilities;

namespace Priterix.UI{
    public class PlayerHUDComponent : MonoBehaviour{

        /// <summary>
        /// Hashed once so Animator.Play takes an int instead of hashing the state name on each
        /// call.
        /// </summary>
        private static readonly int sLowHealthAnimation = Animator.StringToHash("Low health");
        private static readonly int sGoodHealthAnimation = Animator.StringToHash("Good health");
        private bool is_visible_;
        private PlayerBase player_;

        [SerializeField]private Slider health_slider_;
        /// <summary>
        /// A health ratio at or below this plays the low-health animation.
        /// </summary>
        [SerializeField]private float low_health_ratio_ = 0.15f;
        [SerializeField]private ProgressBarLabelHandlerComponent health_progress_bar_label_handler_;
        [SerializeField]private Animator hit_post_effect_;
        [SerializeField]private Animator low_health_animator_;

        [SerializeField]private Slider stamina_slider_;
        [SerializeField]private ProgressBarLabelHandlerComponent stamina_progress_bar_label_handler_;

        [SerializeField]private PassiveDivineRelicHUDComponent passive_divine_relic_;
        [SerializeField]private UsableDivineRelicHUDComponent usable_divne_relic_;


        [SerializeField]private Image stamina_glow_;
        [SerializeField]private Image shrine_icon_;

        [SerializeField]private Text stat_debug_text_;
        /// <summary>
        /// False until UpdateStatDebugText runs, and reset by Stat_OnInvalidate.
        /// </summary>
        bool is_stat_debug_text_valid_;

        [SerializeField]private Text level_text_;
        [SerializeField]private Slider xp_slider_;
        private PlayerLevelStat level_stat_;
        private IStat xp_stat_;

        [SerializeField]private AbilityHudComponent[] ability_huds_;

        public AbilityHudComponent GetAbilityHUD(int index){
            return ability_huds_[index];
        }

        /// <summary>
        /// The array order must match PlayerAbilityTypeEnum values, since the enum value is the
        /// index.
        /// </summary>
        private void OnAbilityChanged_EventHandler(AbilityDataPackage ability_package){
            GetAbilityHUD((int)ability_package.ability_type_).SetAbility(ability_package);
        }

        private void OnRuneChanged_EventHandler(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune){
            var new_rune_icon = (new_rune != null) ? new_rune.pIcon : null;
            // Rune slots map to ability slots through ToAbilityType; a null rune hides the rune
            // icon.
            GetAbilityHUD((int)slot.ToAbilityType()).SetRuneIcon(new_rune);
        }


        public void InitializePlayerHUD(PlayerBase player){
            player_ = player;
            // The Slider clamps -1 to its minimum, so stamina shows empty until the first energy
            // event.
            stamina_slider_.value = -1;
            player_.pHealth.OnParametersChanged += HealthComponent_OnParametersChanged;
            player_.pPlayerEnergyComponent.OnParametersChanged += StaminaComponent_OnParametersChanged;
            player_.pPlayerInputsController.OnAbilityChanged += OnAbilityChanged_EventHandler;
            player_.OnRuneChanged += OnRuneChanged_EventHandler;
            player_.pShrineEffectController.on_add_ += ShrineApplied;
            player_.pShrineEffectController.on_remove_ += ShrineExpired;

            // The engine's random number is still drawn, so that a seeded run draws the same numbers after it.
            _ = Random.value;
            // Health is set now; stamina waits for its first event.
            health_slider_.value = player_.pHealth.GetHealthRatio();

            level_stat_ = player_.GetPlayerLevel();
            // XP comes from the static stat data for this player's character.
            xp_stat_ = StatStaticDataContainer.sSingleton.GetPlayerStats(player_.pPlayerDescription.pPlayerCharacterEnum).GetStat(StatEnum.XP);

            level_stat_.RegisterOnInvalidateCallback(OnLevelChanged_EventHandler);
            xp_stat_.RegisterOnInvalidateCallback(OnXPChanged_EventHandler, true);

            passive_divine_relic_.Initialize(player);
            usable_divne_relic_.Initialize(player);

            // The label max is floored: an energy max of 99.7 shows as 99.
            stamina_progress_bar_label_handler_.pMaxValue = Mathf.FloorToInt(player_.GetEnergyPointMax());
            // Each ability HUD hides itself here until an ability is set on it.
            for (int idx = 0; idx < ability_huds_.Length; ++idx)
            {
                ability_huds_[idx].Initialize(player);
            }
            // is_visible_ is still false here unless SetVisible ran earlier, so the HUD stays
            // hidden until SetVisible(true).
            UpdateActivity();
        }

        void ShrineApplied(ShrineEffect effect){
            shrine_icon_.sprite = effect.pIcon;
            shrine_icon_.enabled = true;
        }

        void ShrineExpired(ShrineEffect effect){
            shrine_icon_.enabled = false;
        }

        /// <summary>
        /// Undoes the child HUD and stat callback bindings; the player events are removed in
        /// Disable.
        /// </summary>
        public void FinalizeForPool(PlayerBase player){
            passive_divine_relic_.FinalizeForPool(player);
            usable_divne_relic_.FinalizeForPool(player);
            level_stat_.UnregisterOnInvalidateCallBack(OnLevelChanged_EventHandler);
            xp_stat_.UnregisterOnInvalidateCallBack(OnXPChanged_EventHandler);
        }

        private void RegisterOnStatChanges(){
            var sts = player_.pStatsComponent.pStats;
            for(int idt = 0; idt < sts.Count; ++idt){
                var st = sts[idt];
                // Removing the callback first keeps a second call from subscribing twice.
                st.pStat.UnregisterOnInvalidateCallBack(Stat_OnInvalidate);//just a fail-safe
                st.pStat.RegisterOnInvalidateCallback(Stat_OnInvalidate, false);
                is_stat_debug_text_valid_ = false;
            }
        }

        void Stat_OnInvalidate(IStat stat){
            is_stat_debug_text_valid_ = false;
        }

        /// <summary>
        /// Writes one line per stat, "name = value", red where the stat has a modifier and white
        /// otherwise, then marks the text valid until the next invalidation.
        /// </summary>
        private void UpdateStatDebugText(){
            var sb = new StringBuilder();
            var normal_clr = Color.white;
            var modified_clr = Color.red;
            var sts = player_.pStatsComponent.pStats;
            for(int idt = 0; idt < sts.Count; ++idt){
                var st = sts[idt];
                var has_modifier = st.pStat.pModification.pHaveModifier;
                Color use_clr = (has_modifier)? modified_clr : normal_clr;

                sb.AppendWithColor(st.pStatEnum.ToString(), use_clr);
                sb.AppendWithColor(" = ", use_clr);
                sb.AppendWithColor(st.pStat.GetValue().ToString(), use_clr);

                sb.AppendLine();
            }
            stat_debug_text_.text = sb.ToString();
            is_stat_debug_text_valid_ = true;
        }

        public void Disable(){
            if(player_ != null){
                player_.pHealth.OnParametersChanged -= HealthComponent_OnParametersChanged;
                player_.pPlayerEnergyComponent.OnParametersChanged -= StaminaComponent_OnParametersChanged;
                player_.pPlayerInputsController.OnAbilityChanged -= OnAbilityChanged_EventHandler;
                player_.pShrineEffectController.on_add_ -= ShrineApplied;
                player_.pShrineEffectController.on_remove_ -= ShrineExpired;
                // Clearing player_ makes a second Disable skip the unsubscribe.
                player_ = null;
            }
            is_visible_ = false;

            // Disable always hides the HUD, which also stops Update from reading the cleared
            // player_.
            UpdateActivity();
        }

        public void SetVisible(bool visible){
            is_visible_ = visible;
            UpdateActivity();
        }

        private void UpdateActivity(){
            gameObject.SetActive(is_visible_);
        }

        public void OnXPChanged_EventHandler(IStat xp_stat){
            // Unity's overloaded comparison makes a destroyed HUD equal null, so a late stat
            // callback does nothing.
            if(this != null){
                SetXpAndLevelValues();
            }
        }

        public void OnLevelChanged_EventHandler(IStat level_stat){
            if (this != null){
                SetXpAndLevelValues();
            }
        }

        private void SetXpAndLevelValues(){
            level_text_.text = ((int)level_stat_.GetValue()).ToString() + "\nlvl";
            // Progress within the current level: XP 150, consumed 100 and gap 200 give (150 - 100)
            // / 200 = 0.25.
            xp_slider_.value = (xp_stat_.GetValue() - level_stat_.GetConsumedXPForCurrentLevel()) / level_stat_.GetCurrentXPGap();
        }

        private void HealthComponent_OnParametersChanged(HealthComponent health_component){
            health_progress_bar_label_handler_.pMaxValue = health_component.GetMaxHealthValue();
            var new_value = health_component.GetHealthRatio();
            // A ratio lower than the one shown means damage; toggling the object off and on
            // restarts the hit effect animation.
            if (health_slider_.value > new_value)
            {
                hit_post_effect_.gameObject.SetActive(false);
                hit_post_effect_.gameObject.SetActive(true);
            }

            // At exactly 0.15 with the default threshold, the low-health animation plays.
            if (new_value > low_health_ratio_)
            {
                low_health_animator_.Play(sGoodHealthAnimation);
            }else
            {
                low_health_animator_.Play(sLowHealthAnimation);
            }
            health_slider_.value = new_value;
        }

        private void StaminaComponent_OnParametersChanged(){
            // (int) truncates the same way as the floor in InitializePlayerHUD when the maximum is
            // positive.
            stamina_progress_bar_label_handler_.pMaxValue = (int)player_.GetEnergyPointMax();
            stamina_slider_.value = player_.pPlayerEnergyComponent.GetEnergyPointToMaxRatio();
        }

        private void Update(){
            stamina_glow_.gameObject.SetActive(player_.pHUDStaminaGlow);
            if(GameManagerComponent.sSingleton.pIsDebugTextEnabled){
                // Rebuilt only after a stat has invalidated it, not every frame.
                if(!is_stat_debug_text_valid_){
                    UpdateStatDebugText();
                }
                stat_debug_text_.enabled = true;
            }else{
                stat_debug_text_.enabled = false;
            }
        }
    }
}
