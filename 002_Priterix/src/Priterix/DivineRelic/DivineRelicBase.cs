/*
 * Base for relics that lie in the world until picked up. When taken from the pool it shows its
 * visual and shadow and enables its trigger. A player entering the trigger calls Achieve, which
 * records the player, hides the relic and disables the trigger. It then tells the room's
 * DivineRelicRoomComponent, optionally shows the title and description on screen, and spawns a
 * pickup effect. Finally it hands over to the subclass through NotifyDivineRelicContainer and then
 * OnAchieved. As a damage owner it counts as the player.
 */
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Pool;
using Plugins.Physics;
using UnityEngine;
using Xft;
using Priterix.Effect;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.Player;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.VFX;

namespace Priterix.DivineRelic
{
    [RequireComponent(typeof(PooledObjectComponent))]
    public abstract class DivineRelicBase : MonoBehaviour, IGuidSet, IDamageOwner, IInventoryItemHolder
    { // 神器不会是寄生的，如果和玩家绑定后则它是玩家的一部分，如果丢弃，则脱离玩家，在其他容器任意生活
        [SerializeField]
        private string guid_;

        [SerializeField]
        private Transform m_transform;
        public string pGUID { get { return guid_; } }
        public Transform pTransform { get { return m_transform; } }
        protected PlayerBase pPlayer { get; private set; }

        [SerializeField]
        private GameObject m_visual;
        [SerializeField]
        private GameObject m_shadow;
        [SerializeField]
        public string m_title;
        [SerializeField]
        public string m_description;

        private XffectComponent m_vfx;
        private Animator m_tableAnimator;

        private InventoryItemHandle item_handle_;

        public string pTitle { get { return m_title; } }
        [SerializeField]
        private bool show_text_default_ = true;
        public bool pShowText { get; set; }

        public string pDescription { get { return m_description; } }

        protected TriggerComponent triggerComponent { get; private set; }

        public void OnCreated_EventHandler(object sender, object parameter)
        {
            InitializeOnCreated();
        }

        /// <summary>
        /// Overrides should call this base, or triggerComponent stays null and acquiring or picking
        /// up the relic fails.
        /// </summary>
        protected virtual void InitializeOnCreated()
        {
            triggerComponent = GetComponent<TriggerComponent>();
        }

        public void DivineRelicBase_OnAcquired_EventHandler(object sender, object parameter)
        { // 装备到红房子中
            // Resets the text flag on every reuse from the pool, so a pShowText change made for
            // one pickup does not carry over.
            pShowText = show_text_default_;
            SetVisualEnabled(true);
            triggerComponent.Enable();
        }

        public void Achieve(PlayerBase player)
        { // 被玩家拾取，装备
            // Set first so that NotifyDivineRelicContainer and OnAchieved in subclasses can read
            // pPlayer.
            pPlayer = player;
            SetVisualEnabled(false);
            // Disabling the trigger keeps the player from picking the same relic up again.
            triggerComponent.Disable();

            // Positions in no room, or rooms without a DivineRelicRoomComponent, are skipped
            // silently.
            RoomComponent room = Architect.GetRoomByPosition(this);
            if(room != null)
            {
                DivineRelicRoomComponent drroom = room.GetComponentInChildren<DivineRelicRoomComponent>();
                if(drroom != null)
                {
                    drroom.DivineRelicAchieved();
                }
            }

            if (pShowText)
            {
                ScreenTextHUDComponent.sSingleton.ShowText(m_title, m_description, 6);
            }

            GameObject vfx_go = VFXStaticDataContainer.sSingleton.pDivineRelicEffectPrefab.AcquireInstance();
            vfx_go.transform.position = transform.position;

            NotifyDivineRelicContainer();

            OnAchieved();
        }

        public void TriggerComponent_OnEnter(object sender, object parameter)
        {
            // If parameter is not a Collider2D, the as-cast gives null and this throws; a collider
            // with no PlayerBase above it passes a null player to Achieve.
            PlayerBase player = (parameter as Collider2D).GetComponentInParent<PlayerBase>();
            Achieve(player);
        }

        protected void SetVisualEnabled(bool value)
        {
            m_visual.SetActive(value);
            m_shadow.SetActive(value);
        }

        protected abstract void NotifyDivineRelicContainer();
        protected abstract void OnAchieved();

        public void SetGuid(string guid)
        {
            guid_ = guid;
        }

        public void SetItemAsset(InventoryItemHandle item_handle)
        {
            item_handle_ = item_handle;
        }

        public DamageOwnerCategoryEnum GetOwnerType()
        {
            return DamageOwnerCategoryEnum.Player;
        }

        public MonoBehaviour GetMainComponent()
        {
            return pPlayer;
        }
    }
}
