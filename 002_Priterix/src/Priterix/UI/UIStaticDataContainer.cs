/*
 * Holds shared UI prefab handles, a sprite and notification colours for the scene, exposed through
 * sSingleton. It also spawns floating notification text. Enemy damage picks its text, size and
 * colour from the DamageEffect. Player damage and dodge text is shifted by a random offset. Each
 * of them goes through ShowNotificationText, which takes an instance from the notification prefab
 * handle and shows it for 1 s.
 */
using Valrarel;
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.UI
{
    public class UIStaticDataContainer : MonoBehaviour
    {
        /// <summary>
        /// Instances of this prefab must carry a NotificationText component, because
        /// ShowNotificationText uses it without checking.
        /// </summary>
        [SerializeField] private PrefabHandle notification_text_;
        [SerializeField] private Color player_hit_notification_text_color_ = Color.white;
        [SerializeField] private Color player_dodge_notification_text_color_;
        [SerializeField] private Color enemy_normal_hit_notification_text_color_ = Color.white;
        [SerializeField] private Color enemy_poison_hit_notification_text_color_ = Color.white;
        [SerializeField] private Color enmey_critical_hit_notification_text_color_ = Color.white;
        [SerializeField] private Color enemy_slow_hit_notification_text_color_ = Color.white;

        [SerializeField] private PrefabHandle icon_ui_prefab_handle_;
        [SerializeField] private PrefabHandle clickable_area_ui_prefab_handle_;
        [SerializeField] private Sprite ingame_interaction_sprite_;

        [SerializeField] private PrefabHandle enemy_health_handle_;

        /// <summary>
        /// The scale factor passed as size_factor for critical hits; other hits use 1.
        /// </summary>
        [SerializeField] private float critical_text_size_ = 1.2f;

        public static UIStaticDataContainer sSingleton { get; private set; }

        public PrefabHandle pIconUIPrefabHandle { get { return icon_ui_prefab_handle_; } }
        public PrefabHandle pClickableAreaUIPrefabHandle { get { return clickable_area_ui_prefab_handle_; } }
        public Sprite pInGameInteractionSprite { get { return ingame_interaction_sprite_; } }

        public PrefabHandle pEnemyHealthHandle { get { return enemy_health_handle_; } }

        void Awake()
        {
            sSingleton = this;
        }

        public void ShowEnemyDamageNotificationText(float applied_damage_point,
            Priterix.Effect.DamageEffect damage_effect, Transform transform)
        {
            // This overload rounds by default.
            ShowEnemyDamageNotificationText(applied_damage_point, damage_effect, transform, true);
        }

        public void ShowEnemyDamageNotificationText(float applied_damage_point,
            Priterix.Effect.DamageEffect damage_effect, Transform transform, bool round)
        {
            // The sign is flipped for display: -12.3 shows as "13" with rounding (CeilToInt) and
            // "12.3" without it.
            applied_damage_point = -applied_damage_point;

            string text = string.Empty;
            string damage = round ? Mathf.CeilToInt(applied_damage_point).ToString() : applied_damage_point.ToString();
            float size_factor = 1.0f;
            // Critical hits get a "Critical " prefix and the larger text size.
            if (damage_effect.GetIsCritical())
            {
                text = "Critical " + damage;
                size_factor = critical_text_size_;
            }
            else
            {
                text = damage;
            }
            Color hit_color = enemy_normal_hit_notification_text_color_;
            // Colour priority is poison, then critical, then ModifyStat, then normal; a critical
            // poison hit shows "Critical" text in the poison colour at critical size.
            if (damage_effect.GetDamageType() == Priterix.Effect.DamageTypesEnum.Poison)
            {
                hit_color = enemy_poison_hit_notification_text_color_;
            }
            else if (damage_effect.GetIsCritical())
            {
                hit_color = enmey_critical_hit_notification_text_color_;
            }
            else if (damage_effect.GetEffectType() == Priterix.Effect.EffectEnum.ModifyStat)
            {
                hit_color = enemy_slow_hit_notification_text_color_;
            }
            // transform.position is narrowed to a Vector2, dropping z.
            ShowNotificationText(text, transform.position, hit_color, 1.0f, size_factor);
        }

        public void ShowPlayerDamageNotificationText(float applied_damage_point, Transform transform)
        {
            applied_damage_point = -applied_damage_point;
            const float random_range_max = 0.5f;
            // The offset is up to ±0.5 on x and y, with z at 0, so repeated hits don't stack
            // exactly on top of each other.
            Vector3 add_position = new Vector2(Random.Range(-random_range_max, random_range_max), Random.Range(-random_range_max, random_range_max));

            // Player damage uses nearest rounding, unlike the enemy CeilToInt: -7.4 shows "7".
            string text = Mathf.RoundToInt(applied_damage_point).ToString();
            ShowNotificationText(text, transform.position + add_position, player_hit_notification_text_color_, 1.0f, 1.0f);
        }

        public void ShowPlayerDodgeNotificationText(Transform transform)
        {
            const float random_range_max = 0.5f;
            Vector3 add_position = new Vector2(Random.Range(-random_range_max, random_range_max), Random.Range(-random_range_max, random_range_max));

            string text = "Dodge";
            ShowNotificationText(text, transform.position + add_position, player_dodge_notification_text_color_, 1.0f, 1.0f);
        }

        public void ShowNotificationText(string text, Vector2 position, Color color, float duration, float size_factor)
        {
            // Each call acquires a fresh instance from the handle; the instance's NotificationText
            // then displays the text.
            GameObject notification_text_gameobject = notification_text_.AcquireInstance(false);
            NotificationText notification_text = notification_text_gameobject.GetComponent<NotificationText>();
            notification_text.Show(text, position, color, duration, size_factor);
        }
    }
}
