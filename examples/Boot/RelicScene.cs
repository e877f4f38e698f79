// The passive divine relics that drops hand out (the loot data's divine relics), and the player HUD's data that shows
// them, built in code the way the engine's loader builds them from the game's prefab files and data assets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Pool;
using Plugins.Physics;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.Loot;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Divine relics
		// The relics a drop of the divine relic type draws from (those that no player holds yet), each a prefab and its item:
		// the relic of might adds 20 to its player's primary attack damage; the relic of fortune doubles his luck; the relic
		// of frailty halves the enemies' health (the stat data's enemies' health multiplier is its stat); the thorn relic
		// hurts the enemies within a unit and a half of its player every 0.3 seconds, with half his primary attack damage;
		// the relic of sloth slows an enemy that its player hurts, at one hit in five, to half its speed for two seconds.
		// The HUD's data holds the passive relics' HUD element, its icon.
		private LootStaticDataContainer RelicData(LootStaticDataContainer loot)
		{
			Transform parent = loot.transform;
			List<GuidPrefabHandleAsset> relics = new List<GuidPrefabHandleAsset>();

			StatUPDivineRelic might = PassiveRelic<StatUPDivineRelic>(parent, "Relic of might", "Your strikes hit harder");
			Fill(might, "modifier_", new StatEnumModifier(StatEnum.PrimaryAttackDamage, new StatModifier(StatModifierType.Additive, 20f)));
			GameObject glow = Prefab(parent, "Relic of might glow");
			glow.AddComponent<PooledObjectComponent>();
			Fill(might, "VisualObjectHandle_", PooledHandle(glow));
			relics.Add(RelicItem(parent, might));

			relics.Add(RelicItem(parent, PassiveRelic<LootDropChanceUpDivineRelic>(parent, "Relic of fortune", "Enemies drop more loot")));

			SerializableStatAsset enemies_health = ScriptableObject.CreateInstance<SerializableStatAsset>();
			enemies_health.name = "Enemies health factor";
			Fill(enemies_health, "default_value_", StatNodeReference.CreateConstMode(1f));
			Fill(loot.GetComponent<StatStaticDataContainer>(), "enemies_health_multiplier_stat_", StatNodeReference.CreateRecursiveMode(enemies_health));
			EnemiesHealthDownDivineRelic frailty = PassiveRelic<EnemiesHealthDownDivineRelic>(parent, "Relic of frailty", "Enemies are weaker");
			relics.Add(RelicItem(parent, Fill(Fill(frailty, "enemies_health_factor_stat_", enemies_health), "enemies_health_multiplier_", 0.5f)));

			GameObject thorns = Prefab(parent, "Thorns");
			thorns.AddComponent<CircleWeaponComponent>();
			Arm(thorns, CombatLayer.Enemy, 1.5f);
			ContactDamageComponent contact = thorns.AddComponent<ContactDamageComponent>();
			Fill(Fill(contact, "damageMultiplier", StatNodeReference.CreateConstMode(0.5f)), "push_speed_stat_", StatNodeReference.CreateConstMode(0f));
			ContactDamageDivineRelic thorn_relic = PassiveRelic<ContactDamageDivineRelic>(parent, "Thorn relic", "Enemies near you get hurt");
			thorn_relic.contactDamageObject = thorns;
			relics.Add(RelicItem(parent, thorn_relic));

			SlowEffectAsset slow = ScriptableObject.CreateInstance<SlowEffectAsset>();
			Fill(Fill(slow, "duration_", 2f), "speedModifier_", new StatModifier(StatModifierType.Multiplying, 0.5f));
			SlowDownEnemyDivineRelic sloth = PassiveRelic<SlowDownEnemyDivineRelic>(parent, "Relic of sloth", "Your strikes slow enemies down");
			relics.Add(RelicItem(parent, Fill(sloth, "m_effectPackage", new EffectAssetPackage(new List<EffectAssetBase> { slow }))));
			Fill(loot, "divine_relics_prefab_handle_", relics);

			GameObject element = Prefab(parent, "Passive relic HUD element");
			element.AddComponent<RectTransform>();
			element.AddComponent<PooledObjectComponent>();
			Fill(element.AddComponent<PassiveDivineRelicHUDElementComponent>(), "image_", element.AddComponent<Image>());
			Fill(parent.gameObject.AddComponent<HUDStaticDataContainer>(), "divine_relic_prefab_", PooledHandle(element));
			return loot;
		}

		// A passive relic's prefab: its title and description, which the screen shows when it is taken, and its HUD icon (a
		// blank sprite).
		private T PassiveRelic<T>(Transform parent, string title, string description) where T : PassiveDivineRelicBase
		{
			T relic = RelicPrefab<T>(parent, title);
			relic.m_title = title;
			relic.m_description = description;
			return Fill(relic, "hud_icon_", BlankSprite(16));
		}
		#endregion
	}
}
