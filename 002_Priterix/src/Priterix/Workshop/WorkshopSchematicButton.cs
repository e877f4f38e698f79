/*
 * One grid cell of the workshop. It shows a schematic's thumbnail, tracks hover state for UI
 * navigation, and forwards selection and purchase to the workshop singleton. Initialize must run
 * before use, since it sets pSchematic and registers the button with its UIElement. In joystick
 * mode, highlighting selects the schematic and the accept input buys it; otherwise selection comes
 * through Selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Priterix.Castle;
using Priterix.King;
using Priterix.InputHandling;
using Priterix.UI;

namespace Priterix.Workshop
{
    public class WorkshopSchematicButton : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IUIElementController
    {
        #region Declarations
        [SerializeField] Image image_;
        [SerializeField] UIElement ui_element_;
        [SerializeField] Image hover_overlay_;

        bool highlighted_;
        #endregion

        #region Properties
        /// <summary>
        /// Schematic this button has.
        /// </summary>
        /// <value></value>
        public SchematicInventoryItemAsset pSchematic { get; private set; }
        #endregion


        public void Initialize(SchematicInventoryItemAsset schematic, Transform prefab)
        {
            this.pSchematic = schematic;
            this.image_.sprite = this.pSchematic.pThumbnail;
            RectTransform tr = (RectTransform)this.transform;
            // Copies the prefab's scale and zeroes the depth offset so the button lies flat in the
            // grid.
            tr.localScale = prefab.localScale;
            tr.anchoredPosition3D = new Vector3(tr.anchoredPosition3D.x, tr.anchoredPosition3D.y, 0.0f);
            this.GetComponent<UIElement>().InitializeUIElement( this );
        }

        #region IUIElementController
        public void Highlighted()
        {
            this.highlighted_ = true;
            this.hover_overlay_.gameObject.SetActive(true);
            // Only joystick navigation selects on highlight, so pointer hovering never changes the
            // shown schematic.
            if (InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode == true)
            {
                WorkshopMenuManager.sSingleton.SelectSchematic(this);
            }
        }
        public void Dehighlighted()
        {
            this.highlighted_ = false;
            this.hover_overlay_.gameObject.SetActive(false);
        }
        public bool IsHighlighted() { return this.highlighted_; }

        public IMenu GetMenu() { return WorkshopMenuManager.sSingleton; }

        public string GetName()
        {
            return "Button for " + this.pSchematic.pDisplayName;
        }

        public UIElement GetUIElement() { return this.ui_element_; }

        public bool IsEnabled() { return this.isActiveAndEnabled; }

        public void Selected()
        {
            WorkshopMenuManager.sSingleton.SelectSchematic(this);
        }

        public void UIFocusUpdate()
        {
            if ((InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed && InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode == true))
            {
                // The UIAccept cooldown stops a held accept press from buying more than once in a
                // row.
                if (!CooldownUtility.CoolingDown("UIAccept"))
                {
                    CooldownUtility.StartUIAcceptCooldown();
                    WorkshopMenuManager.sSingleton.Purchase(null, null);
                }
            }
        }
        #endregion

        public void OnPointerExit(PointerEventData eventData)
        {
            this.Dehighlighted();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            this.Highlighted();
        }
    }
}
