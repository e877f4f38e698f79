/*
 * Represents one schematic entry in the character-select inventory tab. Show binds it to a
 * schematic and tab, sets the thumbnail and tooltip, normalizes its transform, and hands itself to
 * its UIElement; other members read schematic_, so Show must come first. Mouse drag handlers move
 * one shared drag image, held statically on CharacterSelectInventoryTab, to follow the pointer.
 * With a joystick, highlighting shows an overlay, and an accept press while focused calls
 * Selected, which starts slot selection on the equipment slots manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Priterix.InputHandling;
using Priterix.Workshop;

namespace Priterix.UI
{
    public class CharacterSelectEquipableComponent : MonoBehaviour, IUIElementController
    {
        public SchematicInventoryItemAsset pSchematic { get { return schematic_; } }
        public RectTransform pTransform { get; private set; }

        public void Show(SchematicInventoryItemAsset item, CharacterSelectInventoryTab tab)
        {
            tab_ = tab;
            schematic_ = item;
            icon_.sprite = item.pThumbnail;
            pTransform = (RectTransform)transform;
            // Zeroes z and resets scale so the entry sits in the canvas plane at unit scale
            // wherever it was placed.
            pTransform.anchoredPosition3D = new Vector3(pTransform.anchoredPosition3D.x, pTransform.anchoredPosition3D.y, 0);
            pTransform.localScale = Vector3.one;
            tooltip_.pText = item.pDescription;
            tooltip_.pCamera = UIParliament.sSingleton.pUICamera;
            // Hands this controller to its UIElement so navigation can call the interface methods
            // below.
            ui_element_.InitializeUIElement(this);
        }

        public void DragBegin_EventHandler()
        {
            CharacterSelectInventoryTab.sDragVisual.gameObject.SetActive(true);
            // The drag image is shared by every entry, so its sprite is swapped to this schematic
            // on each drag start.
            CharacterSelectInventoryTab.sDragVisual.sprite = schematic_.pThumbnail;

        }

        public void Drag_EventHandler()
        {
            Vector2 localPoint;
            Canvas _canvas = CharacterSelectMenu.sSingleton.pCanvas;
            // Converts the mouse's screen position into the canvas's local space using the canvas
            // camera. It then maps that point back to world space so the drag image tracks the
            // pointer on a camera-rendered canvas.
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)_canvas.transform, Input.mousePosition, _canvas.worldCamera, out localPoint);
            CharacterSelectInventoryTab.sDragVisual.transform.position = CharacterSelectMenu.sSingleton.pCanvas.transform.TransformPoint(localPoint);
        }

        public void DragEnd_EventHandler()
        {
            CharacterSelectInventoryTab.sDragVisual.gameObject.SetActive(false);
        }

        public string GetName()
        {
            return "Character select equipable - " + schematic_.pDisplayName;
        }

        public UIElement GetUIElement()
        {
            return ui_element_;
        }

        public void Highlighted()
        {
            highlighted_ = true;
            tooltip_.StartCounter();
            // The select overlay appears only in joystick mode; mouse users get just the tooltip
            // countdown.
            select_overlay_.gameObject.SetActive(InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode);
        }

        public void Dehighlighted()
        {
            // Cancels a pending tooltip so it does not appear after focus leaves.
            tooltip_.CancelLaunch();
            highlighted_ = false;
            select_overlay_.gameObject.SetActive(false);
        }

        public void Selected()
        {
            // Does nothing in mouse mode, where equipping goes through dragging instead.
            if( InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode )
                CharacterEquipmentSlotsManager.sSingleton.StartJoysticSelection(schematic_);
        }

        public bool IsEnabled()
        {
            // Unlike enabled, this is false when the GameObject is inactive, so hidden entries are
            // treated as disabled.
            return isActiveAndEnabled;
        }

        public void UIFocusUpdate()
        {
            // Starts the UI accept cooldown, then runs the same path as a navigation selection.
            if( InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed )
            {
                CooldownUtility.StartUIAcceptCooldown();
                Selected();
            }
        }

        [SerializeField]
        private Image icon_;
        [SerializeField]
        private TooltipRaiserComponent tooltip_;
        [SerializeField]
        private Image select_overlay_;
        [SerializeField]
        private UIElement ui_element_;

        bool picked_;
        SchematicInventoryItemAsset schematic_;
        CharacterSelectInventoryTab tab_;
        bool highlighted_;

        public bool IsHighlighted()
        {
            return highlighted_;
        }

        public IMenu GetMenu()
        {
            return CharacterSelectMenu.sSingleton;
        }
    }
}
