/*
 * Drives one node of the character upgrade tree: it shows the node's rank, lets the player stage
 * candidate points with the add and remove buttons or the increase and decrease inputs, and
 * commits them to the node's stat on Confirm. ResetData must run first with the node's data and
 * the player's level stat, since it sets pData and the level cap that pLocked, the tooltip and the
 * buttons read. Staged points are counted both here in pCandidPoints and in the pSpendCandidate
 * of the menu it lies under, and the add and remove handlers change both together. The menu also draws the
 * prerequisite lines between nodes through ConnectDependancyLine and clears them with
 * HideDependancyLine.
 */
using UnityEngine;
using FMOD;
using FMODAudio = Valrarel.FMOD;
using UnityEngine.UI;
using Priterix.Player;
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.King;
using Priterix.InputHandling;
using Priterix.Stat;
using Priterix.UI;

namespace Priterix.UI
{
    public class PlayableCharacterUpgradeButton : MonoBehaviour, IUIElementController
    {
        #region

        [SerializeField] Color normal_text_color_ = Color.yellow;
        [SerializeField] Color increased_text_color_ = Color.green;
        [SerializeField] FMODAudio.ValrarelSoundEmitter sound_emitter_;
        [SerializeField] Image content_image_;
        [SerializeField] Text rank_text_;
        [SerializeField] Button add_button_;
        [SerializeField] Button remove_button_;
        [SerializeField] Text popUp_text_;
        [SerializeField] Image frame_image_;
        [SerializeField] Image dependancy_frame_;
        [SerializeField] Image dependancy_filler_;
        [SerializeField] TooltipRaiserComponent tool_tip_;
        [SerializeField] UIElement ui_element_;
        [SerializeField] Transform highligh_overlay_;

        bool highlighted_;
        /// <summary>
        /// Number of ranks the player's level has unlocked so far, counted in ResetData; it stays
        /// -1 until ResetData runs.
        /// </summary>
        int max_available_lvl_ = -1;

        #endregion

        /// <summary>
        /// Candidate point to upgrade the current stat.
        /// </summary>
        /// <value></value>
        public int pCandidPoints { get; set; }

        /// <summary>
        /// Whether this point is locked by the previous point not being fully upgraded yet.
        /// </summary>
        /// <value></value>
        public bool pLocked { get { return this.GetCandidRank() >= this.max_available_lvl_ || (this.pData.dependancy_stat_ != null && this.pData.dependancy_stat_.GetValue() == 0); } }

        /// <summary>
        /// Data associated with this point.
        /// </summary>
        /// <value></value>
        public PlayableCharacterUpgradeData.PlayerUpgradeDataCollection pData { get; private set; }

        /// <summary>
        /// Setting Skill point
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lvl_stat"></param>
        public void ResetData(PlayableCharacterUpgradeData.PlayerUpgradeDataCollection data, PlayerLevelStat lvl_stat)
        {
            this.pData = data;

            int player_lvl = (int)(lvl_stat.GetValue());

            // Counts unlock_lvls_ entries in order until the first one above the player's level,
            // so the array is read as ascending thresholds. Example: unlock_lvls_ {1, 3, 5} at
            // level 4 gives 2 ranks, and at level 0 gives 0.
            this.max_available_lvl_ = 0;
            for (int i = 0; i < this.pData.unlock_lvls_.Length; i++)
            {
                if (player_lvl < this.pData.unlock_lvls_[i])
                    break;
                ++this.max_available_lvl_;
            }

            this.content_image_.sprite = data.sprite;
            this.content_image_.SetNativeSize();
            // A node with no unlocked rank has its image and frame greyed out.
            this.content_image_.color = this.max_available_lvl_ < 1 ? Color.gray : Color.white;
            this.frame_image_.color = this.max_available_lvl_ < 1 ? Color.gray : Color.white;
            // The private overload reactivates the node, clears staged points and refreshes text
            // and buttons.
            this.ResetData();
        }

        public void ConnectDependancyLine(Transform target)
        {
            this.dependancy_frame_.gameObject.SetActive(true);
            // Offset between the two nodes, taken from their parents' local positions rather than
            // their own.
            Vector3 diff_pos = target.parent.localPosition - this.transform.parent.localPosition;
            // The frame's up axis points from the target back toward this node.
            this.dependancy_frame_.rectTransform.up = -diff_pos;
            this.dependancy_filler_.gameObject.SetActive(true);
            this.dependancy_filler_.rectTransform.up = target.position - this.transform.position;
            // The filler sits halfway along the offset and its height is the larger offset
            // component, e.g. an offset of (30, 40) gives a length of 40.
            this.dependancy_filler_.rectTransform.localPosition = diff_pos / 2.0f;
            this.dependancy_filler_.rectTransform.sizeDelta = new Vector2(this.dependancy_filler_.rectTransform.sizeDelta.x, Mathf.Max(Mathf.Abs(diff_pos.x), Mathf.Abs(diff_pos.y)));
            // The menu calls this on the prerequisite node, so the line is lit once that
            // prerequisite has at least one confirmed point and dark grey otherwise.
            Color color = this.pData.stat.GetValue() > 0 ? Color.white : new Color(0.2f, 0.2f, 0.2f, 1.0f);
            this.dependancy_filler_.color = color;
            this.dependancy_frame_.color = color;
        }

        public void HideDependancyLine()
        {
            this.dependancy_frame_.gameObject.SetActive(false);
            this.dependancy_filler_.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resetting candidate points to 0.
        /// </summary>
        void ResetData()
        {
            // Reactivates the node, because the menu deactivates every slot before setting them
            // up.
            this.gameObject.SetActive(true);
            this.pCandidPoints = 0;
            this.RefreshText();
            this.CheckWhetherToShowButtons();
        }

        void RefreshText()
        {
            this.rank_text_.text = this.GetCandidRank().ToString();
            // The rank turns to the increased colour while this node has staged points.
            this.rank_text_.color = this.pCandidPoints > 0 ? this.increased_text_color_ : this.normal_text_color_;
            // Locked nodes show lock_description_ in the tooltip instead of the normal
            // description.
            this.tool_tip_.pText = this.pLocked ? this.pData.lock_description_ : this.pData.description;
            this.tool_tip_.pCamera = UIParliament.sSingleton.pUICamera;
        }

        /// <summary>
        /// Returns candidate rank of the current stat point.
        /// </summary>
        /// <returns></returns>
        private int GetCandidRank()
        {
            // Confirmed stat value plus staged points; a stat of 2 with 1 staged point shows rank
            // 3.
            return (int)(this.pData.stat.GetValue()) + this.pCandidPoints;
        }

        /// <summary>
        /// Whether this panel should show increase/decrese buttons.
        /// </summary>
        public void CheckWhetherToShowButtons()
        {
            CargoComponent cargo = CargoComponent.sSingleton;
            // Locked nodes hide the add button, and the remove button unless they hold staged points
            // (a node staged up to the level cap counts as locked); on unlocked nodes add stays usable
            // while the menu has unspent points, and remove stays usable while this node has staged points.
            this.add_button_.gameObject.SetActive(!this.pLocked);
            this.remove_button_.gameObject.SetActive(!this.pLocked || this.pCandidPoints > 0);
            this.remove_button_.interactable = this.pCandidPoints > 0;
            if (!this.pLocked)
            {
                this.add_button_.interactable = this.GetComponentInParent<PlayableCharacterUpgradeMenu>().pAvailablePoints > 0;
            }
        }

        /// <summary>
        /// Confirming candidate points from this point.
        /// </summary>
        public void Confirm()
        {
            // Commits staged points to the node's stat. The menu has already taken them from the
            // skill points and recorded each new rank before it calls this.
            this.pData.stat.AddValue(this.pCandidPoints);
            this.pCandidPoints = 0;
            this.ResetData();
        }

        /// <summary>
        /// Event for when add button is clicked.
        /// </summary>
        public void AddButtonClicked()
        {
            this.sound_emitter_.Play(0, "event:/UI/General Click");
            // Staging only needs an unspent point on the menu; the lock is checked by the hidden
            // button or by UIFocusUpdate. Raising pSpendCandidate lowers pAvailablePoints and
            // makes every active node recheck its buttons.
            PlayableCharacterUpgradeMenu menu = this.GetComponentInParent<PlayableCharacterUpgradeMenu>();
            if (menu.pAvailablePoints > 0)
            {
                this.sound_emitter_.Play(0, "event:/UI/General Click");
                ++this.pCandidPoints;
                this.RefreshText();
                ++menu.pSpendCandidate;
            }
        }

        /// <summary>
        /// Event for when remove button is clicked.
        /// </summary>
        public void RemoveButtonClicked()
        {
            this.sound_emitter_.Play(0, "event:/UI/General Click");
            // Only points staged on this node can be removed, so the menu total never drops below
            // what the nodes hold.
            if (this.pCandidPoints > 0)
            {
                this.sound_emitter_.Play(0, "event:/UI/General Click");
                --this.pCandidPoints;
                this.RefreshText();
                --this.GetComponentInParent<PlayableCharacterUpgradeMenu>().pSpendCandidate;
            }
        }

        public void ButtonHovered()
        {
            this.sound_emitter_.Play(0, "event:/UI/General Hover");
        }


        // IUIElementController
        public void OnMouseEnter()
        {
            this.Highlighted();
        }
        public void OnMouseExit()
        {
            this.Dehighlighted();
        }
        /// <summary>
        /// Node name plus its upgrade enum, which needs pData to be set.
        /// </summary>
        public string GetName() { return this.gameObject.name + " " + this.pData.upgrade_enum_.ToString(); }
        public UIElement GetUIElement() { return this.ui_element_; }
        public void Highlighted()
        {
            this.highlighted_ = true;
            this.highligh_overlay_.gameObject.SetActive(true);
            // Places the overlay on this node's image and starts the tooltip's delay counter.
            this.highligh_overlay_.transform.position = this.content_image_.transform.position;
            tool_tip_.StartCounter();
        }
        public void Dehighlighted()
        {
            // Cancels a pending tooltip before clearing the highlight.
            tool_tip_.CancelLaunch();
            this.highlighted_ = false;
            this.highligh_overlay_.gameObject.SetActive(false);
        }
        public bool IsHighlighted() { return this.highlighted_; }

        public void Selected()
        {
        }
        public bool IsEnabled() { return this.isActiveAndEnabled; }

        public void UIFocusUpdate()
        {
            bool increase_btn_pressed = InputFoundationComponent.sSingleton.pUIPackage.pIncreaseButton.pJustPressed;
            bool decrease_btn_pressed = InputFoundationComponent.sSingleton.pUIPackage.pDecreaseButton.pJustPressed;
            // Increase and decrease presses are ignored while the UIIncreaseDecrease cooldown
            // runs, and each accepted press restarts it.
            if (!CooldownUtility.CoolingDown("UIIncreaseDecrease"))
            {
                // If both inputs are pressed in the same frame, increase takes priority.
                if (!this.pLocked && increase_btn_pressed)
                {
                    CooldownUtility.StartUIIncDecCooldown();
                    this.AddButtonClicked();
                }
                else if (this.pCandidPoints > 0 && decrease_btn_pressed)
                {
                    CooldownUtility.StartUIIncDecCooldown();
                    this.RemoveButtonClicked();
                }
            }

            // Accept moves focus to the character select screen's play button.
            if (InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed)
            {
                CharacterSelectMenu.sSingleton.HighlightPlayButton();
            }
        }
        public IMenu GetMenu()
        {
            // Nodes report CharacterSelectMenu as their menu, so the navigation system treats them
            // as part of that screen.
            return CharacterSelectMenu.sSingleton;
        }
    }
}
