/*
 * Runs the upgrade screen for one character. ShowMenu finds the character's data asset, loads its
 * entries into the fixed list of node buttons and draws the prerequisite lines; the confirm
 * handler then spends the staged points. Nodes stage points themselves and report them through
 * pSpendCandidate, whose setter refreshes the skill point text, its animation and every active
 * node's buttons. pAvailablePoints is the AbilityPoints stat minus that staged total, so it reads
 * the stat loaded in ShowMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.Stat;
using Priterix.Castle;
using Priterix.Inventory;
using Priterix.King;
using Priterix.CameraManager;
using Priterix.UI;

namespace Priterix.UI
{
    /// <summary>
    /// For UI side of player character upgrading. Actual upgrading logic is located inside PlayableCharacterUpgradeButton.
    /// </summary>
    public class PlayableCharacterUpgradeMenu : MonoBehaviour
    {
        #region Declarations

        private const string kSkillGlowAnimationName = "Skill point text Glow animation";
        private const string kSkillOffAnimationName = "Skill point text Glow Off";

        [SerializeField] CameraHandle camera_handle_;
        [SerializeField] GameObject confirm_button_;
        /// <summary>
        /// Tree slots indexed by upgrade_tree_node_number_; the list has to cover every node number
        /// a data asset uses.
        /// </summary>
        [SerializeField] public List<PlayableCharacterUpgradeButton> buttons;

        PlayerCharacterEnum selected_avatar_;
        SerializableStatAsset skill_points_stat_;
        [SerializeField] Text skill_point_text_;
        [SerializeField] Animator skill_text_animator_;
        /// <summary>
        /// Total points staged across all nodes.
        /// </summary>
        int spend_candidate_;

        #endregion

        #region Properties
        /// <summary>
        /// singleton
        /// </summary>
        /// <value></value>
        public static PlayableCharacterUpgradeMenu sSingleton { get; private set; }

        /// <summary>
        /// Skill point to spend.
        /// </summary>
        /// <value></value>
        public int pSpendCandidate
        {
            get { return this.spend_candidate_; }
            set
            {
                this.spend_candidate_ = value;

                // Example: 5 ability points with 2 staged shows 3 and plays the glow, while 0 left
                // plays the off animation.
                int available_points = this.pAvailablePoints;
                this.skill_point_text_.text = available_points.ToString();
                if (available_points > 0)
                {
                    this.skill_text_animator_.Play(kSkillGlowAnimationName);
                }
                else
                {
                    this.skill_text_animator_.Play(kSkillOffAnimationName);
                }

                for (int i = 0; i < this.buttons.Count; ++i)
                {
                    // Inactive slots are skipped because they hold no data for the current
                    // character.
                    if (this.buttons[i].isActiveAndEnabled)
                    {
                        this.buttons[i].CheckWhetherToShowButtons();
                    }
                }
            }
        }

        public int pAvailablePoints { get { return (int)this.skill_points_stat_.GetValue() - this.pSpendCandidate; } }
        #endregion

        #region MonoBehaviour_Methods
        void Awake()
        {
            // Registers the instance that nodes reach through sSingleton.
            sSingleton = this;
        }

        void Start()
        {
            confirm_button_.SetActive( false );
        }
        #endregion

        public void HideMenu()
        {
            this.gameObject.SetActive(false);
            // Clears every node's staged points before zeroing the total, so the next opening
            // starts with nothing staged.
            for (int i = 0; i < this.buttons.Count; ++i)
            {
                this.buttons[i].pCandidPoints = 0;
            }

            if (this.skill_points_stat_ != null)
            {
                this.pSpendCandidate = 0;
            }
            else
            {
                this.spend_candidate_ = 0;
            }
        }

        public void ShowMenu(PlayerCharacterEnum character_enum)
        {
            this.selected_avatar_ = character_enum;
            List < PlayableCharacterUpgradeData > playerUpgrader_List = CargoComponent.sSingleton.pPlayableCharacterUpgrades;
            // Linear search; the first asset with a matching character enum is used.
            for (int i = 0; i < playerUpgrader_List.Count; i++)
            {
                if (playerUpgrader_List[i].pCharacterEnum == character_enum)
                {
                    this.ShowMenu( playerUpgrader_List[ i ] );
                    return;
                }
            }
            // With no matching asset, the menu logs an error and hides.
            LogUtility.Log("PlayableCharacterUpgradeMenu", "Selecter character (" + character_enum.ToString() + ") doesn't have a data asset in cargo.", LogTypeEnum.Error);
            this.HideMenu();
        }

        private void ShowMenu(PlayableCharacterUpgradeData data)
        {
            this.gameObject.SetActive(true);
            // Skill points and level are read per character, and the casts expect these concrete
            // stat types.
            this.skill_points_stat_ = (SerializableStatAsset)StatStaticDataContainer.sSingleton.GetPlayerStat(data.pCharacterEnum, StatEnum.AbilityPoints);
            PlayerLevelStat player_lvl_stat = (PlayerLevelStat)StatStaticDataContainer.sSingleton.GetPlayerStat(data.pCharacterEnum, StatEnum.Level);
            this.skill_point_text_.text = this.pAvailablePoints.ToString();
            this.confirm_button_.SetActive( false );
            // Every slot and line is hidden first, so slots this character doesn't use stay
            // hidden.
            for (int i = 0; i < this.buttons.Count; ++i)
            {
                this.buttons[i].gameObject.SetActive(false);
                this.buttons[i].HideDependancyLine();
            }
            
            for (int i = 0; i < data.pPlayerUpgradeList.Count; ++i)
            {
                // The slot is deactivated here and reactivated by ResetData.
                this.buttons[data.pPlayerUpgradeList[i].upgrade_tree_node_number_].gameObject.SetActive(false);
                this.buttons[data.pPlayerUpgradeList[i].upgrade_tree_node_number_].ResetData(data.pPlayerUpgradeList[i], player_lvl_stat);

                StatAssetBase dependancy = data.pPlayerUpgradeList[i].dependancy_stat_;
                if (dependancy != null)
                {
                    // Finds the entry that owns the prerequisite stat and draws a line from its
                    // slot toward this node. If several entries match, each one draws a line.
                    for (int j = 0; j < data.pPlayerUpgradeList.Count; ++j)
                    {
                        if (data.pPlayerUpgradeList[j].stat == dependancy)
                        {
                            this.buttons[data.pPlayerUpgradeList[j].upgrade_tree_node_number_].ConnectDependancyLine(this.buttons[data.pPlayerUpgradeList[i].upgrade_tree_node_number_].transform);
                        }
                    }
                }
            }

            // Zeroing the total runs the setter, which refreshes the text and the buttons of every
            // node now that data is set.
            this.pSpendCandidate = 0;
        }

        public void ExitButtonClicked()
        {
            GameFlowInterface.Scenes.HideCharacterUpgradeMenu();
        }

        public void ConfirmedButtonClicked(object sender, object parameter)
        {
            // The stat is charged before the total is zeroed; in the other order pAvailablePoints
            // would charge nothing.
            this.skill_points_stat_.AddValue(-this.pSpendCandidate);
            this.pSpendCandidate = 0;

            List<Pair<PlayableCharacterUpgradeEnum, int>> confirmed_list_ = new List<Pair<PlayableCharacterUpgradeEnum,int>>();
            for (int i = 0; i < this.buttons.Count; ++i)
            {
                PlayableCharacterUpgradeButton button = this.buttons[i];

                if (button.isActiveAndEnabled)
                {
                    // Records one entry per staged rank, counting up from the current value: a
                    // stat of 2 with 3 staged records ranks 3, 4 and 5. This has to run before
                    // Confirm adds the points to the stat.
                    int prev_val = (int)(button.pData.stat.GetValue());
                    for (int j = 0; j < button.pCandidPoints; ++j)
                    {
                        confirmed_list_.Add(new Pair<PlayableCharacterUpgradeEnum, int>(button.pData.upgrade_enum_, prev_val + j + 1));
                    }
                    button.Confirm();
                }
            }

            // Reports every newly reached rank for the selected character to the profile stats.
            ProfileDataComponent.sSingleton.pStats.AvatarUpgraded(this.selected_avatar_, confirmed_list_);
        }
    }
}
