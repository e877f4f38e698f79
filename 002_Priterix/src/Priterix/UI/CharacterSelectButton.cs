/*
 * Acts as one character portrait button in the character-select menu, driven by menu navigation
 * through IUIElementController. Selecting it when its character is already the menu's selection
 * moves focus to the play button; otherwise ViewCharacter fills the shared menu's name,
 * description, level text and avatar animation and makes this character the selection. Deselect
 * restores the icon sprite captured in Awake. The menu calls Deselect on every button before a new
 * one is viewed, so only one button holds isSelected at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.Player;
using Priterix.Stat;

namespace Priterix.UI
{
    public class CharacterSelectButton : MonoBehaviour, IUIElementController
    {
        [SerializeField]
        private Image icon;
        [SerializeField]
        private Sprite avatar_sprite_;

        private Sprite defaultSprite;

        public PlayerCharacterEnum pPlayerCharacterEnum { get { return player_character_enum_; } }

        [SerializeField]
        private PlayerCharacterEnum player_character_enum_;

        private bool isSelected;
        [SerializeField]
        private string nameString;
        [SerializeField]
        private string description;
        [SerializeField]
        private UIElement ui_element_;

        public string GetName()
        {
            return gameObject.name + " " + player_character_enum_;
        }

        private int avatar_animation_hash_;

        public void Highlighted() 
        { 
            highlighted_ = true;   
        }

        public void Dehighlighted()
        {
            highlighted_ = false; 
        }

        public void Selected()
        {
            // Choosing the already-selected character a second time confirms it by jumping to the
            // play button instead of reloading the view.
            if (CharacterSelectMenu.sSingleton.pSelectedCharacterEnum == pPlayerCharacterEnum )
            {
                CharacterSelectMenu.sSingleton.HighlightPlayButton();
            }
            else
            {
                ViewCharacter(this, null);
            }
        }

        public bool IsEnabled()
        {
            return enabled;
        }

        public void Deselect()
        {
            if (isSelected)
            {
                isSelected = false;
                icon.sprite = defaultSprite;
                ((RectTransform)icon.transform).sizeDelta = icon.sprite.rect.size;
            }
        }

        public UIElement GetUIElement()
        {
            return ui_element_;
        }

        public void UIFocusUpdate()
        {
            
        }

        public IMenu GetMenu()
        {
            return CharacterSelectMenu.sSingleton;
        }

        private void Awake()
        {
            // Captures the scene-assigned sprite so Deselect can restore it.
            defaultSprite = icon.sprite;
            // The avatar animator needs a state named exactly after this enum value, since it is
            // played by this hash.
            avatar_animation_hash_ = Animator.StringToHash(pPlayerCharacterEnum.ToString());
        }


        public void ViewCharacter(object sender,object parameter)
        {
            // Clears every button first, then sets this one's flag, so this button stays selected
            // even though DeselectButtons also ran on it.
            CharacterSelectMenu.sSingleton.DeselectButtons();
            isSelected = true;
            CharacterSelectMenu.sSingleton.pNameText.text = nameString;
            CharacterSelectMenu.sSingleton.pDescriptionText.text = description;
            CharacterSelectMenu.sSingleton.pAvatarAnimator.gameObject.SetActive(true);
            CharacterSelectMenu.sSingleton.pAvatarAnimator.Play(avatar_animation_hash_);
            // The setter also saves this as the profile's last selected character, refreshes the
            // equipment slots and, if the upgrade tab is active, rebuilds it.
            CharacterSelectMenu.sSingleton.pSelectedCharacterEnum = pPlayerCharacterEnum;
            //Stat
            CharacterSelectMenu.sSingleton.pLevelText.text = "lvl " + StatStaticDataContainer.sSingleton.GetPlayerStat(pPlayerCharacterEnum, StatEnum.Level).GetValue();
        }

        bool highlighted_;
        public bool IsHighlighted()
        {
            return highlighted_;
        }
    }
}
