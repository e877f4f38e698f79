/*
 * Keeps the player's persistent profile: a record database, game stats, per-character XP, ability
 * points and upgrade levels held as stat assets, enemy scaling stats, a narrative value, busy
 * flags and equipment selections. Fields marked MementoField are the ones covered by the memento
 * save data, and the memento system reports back through the callback interface. A failed load
 * resets progress to defaults, while a successful load strips records tagged "NoSave" from the
 * database. XP enters through ShareXPBetweenCurrentPlayers, which splits an amount across the
 * party, or through AddXPDirect for a single character. Other code reaches the instance through
 * sSingleton, which is only set once Awake has run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Priterix.King
{
    public class ProfileDataComponent : MonoBehaviour, Valrarel.Data.IDataMementoCallbackReciever
    {
        /// <summary>
        /// Assigned in Awake, so it is null before then, and if more than one instance wakes the
        /// last one to do so is kept.
        /// </summary>
        public static ProfileDataComponent sSingleton;

        /// <summary>
        /// Both references are cached in Start from their singletons, so they are only filled after
        /// every Awake has run.
        /// </summary>
        Priterix.GameManager.GameManagerComponent game_manager_component_;
        Priterix.Family.FamilyStaticDataContainer family_static_data_ = null;

        /// <summary>
        /// Record store that holds the "UnlockedChapters" record along with any tagged records;
        /// after each successful load it is cleaned by MementoLoadDone.
        /// </summary>
        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.DB.DataBase db_;

        public Valrarel.DB.DataBase pDB
        {
            get { return db_; }
            set { db_ = value; }
        }

        /// <summary>
        /// Saved with the memento, and ClearSaveData does not reset it.
        /// </summary>
        [Valrarel.Data.MementoField]
        [SerializeField] 
        GameStats stats_;

        /// <summary>
        /// Serialized by Unity but not marked MementoField, so it is not part of the memento data.
        /// </summary>
        [SerializeField] 
        GameRunStats run_stats_;

        public GameStats pStats
        {
            get { return stats_; }
        }

        public GameRunStats pRunStats
        {
            get { return run_stats_; }
        }

        /// <summary>
        /// A failed load resets this to FATHER.
        /// </summary>
        [Valrarel.Data.MementoField]
        [SerializeField]
        Priterix.Player.PlayerCharacterEnum last_selected_char_;

        public Priterix.Player.PlayerCharacterEnum pLastSelectedChar
        {
            get { return last_selected_char_; }
            set { last_selected_char_ = value; }
        }

        /// <summary>
        /// One XP asset per character; ClearSaveData resets all four.
        /// </summary>
        [SerializeField]
        [Valrarel.Data.MementoField]
        Valrarel.Data.SerializableStatAsset john_xp_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        Valrarel.Data.SerializableStatAsset linda_xp_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        Valrarel.Data.SerializableStatAsset kevin_xp_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        Valrarel.Data.SerializableStatAsset lucy_xp_;

        /// <summary>
        /// One asset per upgrade, tracking its level; every upgrade asset must also be reset in
        /// ClearSaveData, or a failed load leaves it holding whatever value it had.
        /// </summary>
        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LindaSteadyAimUpgrade;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaAttackSpeedUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaFocusUseUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LindaHarmonicSlamUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LindaExplosiveArrowUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaSoulSacrificeUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaROAUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaCTWUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaAbsolouteFocusUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LindaSlowUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaHealthyFocusUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset KevinFrenzyUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinFanOfKnivesUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinVanishUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinExecuteUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset KevinShadowDanceUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinLuckyStrikeUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset KevinDodgeChanceUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset KevinConcentrationUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinPoisonStrikeUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinSoulSacrificeUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset KevinRoguesLuckUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset JohnHPUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset JohnThornDamageUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset JohnSwordFallUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset JohnShieldUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset JohnShieldDashUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset JohnShieldSlamUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset JohnEnduranceUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset JohnHeavensGraceUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset JohnSurvivalistUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset JohnSoulSacrificeUpgradeLevel;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset JohnManaLeachUpgradeLevel;

        /// <summary>
        /// Unspent ability points per character, reset together with the XP assets.
        /// </summary>
        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset JohnAbilityPoints;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset KevinAbilityPoints;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LindaAbilityPoints;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LucyAbilityPoints;

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset LucyDecoyUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyFireWardUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyTornadoUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucySoulSacrificeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyRageModeUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyFireBallExplosionRadiusUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyFireBlastUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyRayOfFireUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyMeteorUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyTyphoonUpgradeLevel;

        [SerializeField] 
        [Valrarel.Data.MementoField] 
        Valrarel.Data.SerializableStatAsset LucyMageWillUpgradeLevel;

        /// <summary>
        /// Adds xp_value scaled by xp_gain to one character's XP stat, which it finds through the
        /// stat data container rather than through the fields above.
        /// </summary>
        public void AddXPDirect(Priterix.Player.PlayerCharacterEnum player, int xp_value, float xp_gain = 1f)
        {
            // ALL expands to exactly three recursive calls, for DAUGHTER_01, FATHER and SON_02; no
            // other enum value receives XP through this branch.
            if (player == Priterix.Player.PlayerCharacterEnum.ALL)
            {
                AddXPDirect(Priterix.Player.PlayerCharacterEnum.DAUGHTER_01, xp_value, xp_gain);
                AddXPDirect(Priterix.Player.PlayerCharacterEnum.FATHER, xp_value, xp_gain);
                AddXPDirect(Priterix.Player.PlayerCharacterEnum.SON_02, xp_value, xp_gain);
                return;
            }
            
            // The cast uses as, which yields null for any other type, so the XP stat registered
            // for the character has to be a SerializableStatAsset.
            var xp_asset = Priterix.Stat.StatStaticDataContainer.sSingleton.GetPlayerStat(player, Priterix.Stat.StatEnum.XP) as Valrarel.Data.SerializableStatAsset;
            var gain_asset = Priterix.Stat.StatStaticDataContainer.sSingleton.GetPlayerStat(player, Priterix.Stat.StatEnum.XPGain);

            // Computed as a float, so fractional gains carry through; for example 10 XP at a gain
            // of 1.5 adds 15.
            float value = xp_value * xp_gain;

            xp_asset.AddValue(value);
        }

        /// <summary>
        /// Splits xp_value evenly across the current party, rounding each share up, so the total
        /// handed out can be more than xp_value.
        /// </summary>
        public void ShareXPBetweenCurrentPlayers(int xp_value)
        {
            if (Priterix.GameManager.GameManagerComponent.sSingleton.pIsInRun)
            {
                // During a run, each player's own XPGain stat multiplies its share.
                var players = Priterix.GameManager.GameManagerComponent.sSingleton.GetPlayers(false);

                // For example, 10 XP over 3 players gives ceil(3.33) = 4 each, which is 12 in
                // total.
                int value = Mathf.CeilToInt(xp_value / (float) players.Count);

                for (int i = 0; i < players.Count; ++i)
                    AddXPDirect(players[i].pPlayerDescription.pPlayerCharacterEnum, value, players[i].pStatsComponent.FindStat(Stat.StatEnum.XPGain).GetValue()); 
            }
            else
            {
                // Outside a run, the last selected players receive the share with a fixed gain of
                // 1, so XPGain stats are not applied.
                var names = Priterix.GameManager.GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum();
                int value = Mathf.CeilToInt(xp_value / (float) names.Count);

                for (int i = 0; i < names.Count; ++i)
                    AddXPDirect(Narrative.EntityEnumExtensions.GetPlayerCharacterEnum(names[i]), value, 1f);
            }
        }

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset enemy_speed_factor_stat_;
        public Valrarel.Data.SerializableStatAsset pEnemySpeedFactorStat
        {
            get { return enemy_speed_factor_stat_; }
        }

        [Valrarel.Data.MementoField]
        [SerializeField]
        Valrarel.Data.SerializableStatAsset enemy_health_factor_stat_;

        public Valrarel.Data.SerializableStatAsset pEnemyHealthFactorStat
        {
            get { return enemy_health_factor_stat_; }
        }

        [Valrarel.Data.MementoField]
        [SerializeField]
        float narrative_value_ = 0f;

        [Valrarel.Data.MementoField]
        [SerializeField]
        string home_busy_responsible_guid_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        bool is_home_busy_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        string level_busy_responsible_guid_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        bool is_level_busy_;

        [SerializeField]
        [Valrarel.Data.MementoField]
        List<Priterix.Workshop.CharacterEquipementData> last_selected_char_equipment_;

        void Awake()
        {
            sSingleton = this;
        }

        /// <summary>
        /// Runs after every Awake, so the game manager and family data singletons are already
        /// assigned when they are read here.
        /// </summary>
        void Start()
        {
            game_manager_component_= Priterix.GameManager.GameManagerComponent.sSingleton;
            family_static_data_ = Family.FamilyStaticDataContainer.sSingleton;
        }
        
        /// <summary>
        /// When the memento cannot be loaded, progress is reset to defaults instead of keeping
        /// whatever the serialized fields held.
        /// </summary>
        public void MementoLoadFailed()
        {
            ClearSaveData();
        }

        /// <summary>
        /// Resets the last selected character, every XP, ability point and upgrade asset, and every
        /// schematic item asset. The database, stats_, the enemy factor stats, the narrative value,
        /// the busy flags and the equipment list are left as they are.
        /// </summary>
        void ClearSaveData()
        {
            last_selected_char_ = Priterix.Player.PlayerCharacterEnum.FATHER;

            john_xp_.ResetValue();
            linda_xp_.ResetValue();
            kevin_xp_.ResetValue();
            lucy_xp_.ResetValue();

            LindaAbilityPoints.ResetValue();
            KevinAbilityPoints.ResetValue();
            JohnAbilityPoints.ResetValue();
            LucyAbilityPoints.ResetValue();

            LindaSteadyAimUpgrade.ResetValue();
            LindaAttackSpeedUpgradeLevel.ResetValue();
            LindaFocusUseUpgradeLevel.ResetValue();
            LindaHarmonicSlamUpgradeLevel.ResetValue();
            LindaExplosiveArrowUpgradeLevel.ResetValue();
            LindaSoulSacrificeUpgradeLevel.ResetValue();
            LindaROAUpgradeLevel.ResetValue();
            LindaCTWUpgradeLevel.ResetValue();
            LindaAbsolouteFocusUpgradeLevel.ResetValue();
            LindaSlowUpgradeLevel.ResetValue();
            LindaHealthyFocusUpgradeLevel.ResetValue();

            KevinLuckyStrikeUpgradeLevel.ResetValue();
            KevinDodgeChanceUpgradeLevel.ResetValue();
            KevinExecuteUpgradeLevel.ResetValue();
            KevinFanOfKnivesUpgradeLevel.ResetValue();
            KevinFrenzyUpgradeLevel.ResetValue();
            KevinShadowDanceUpgradeLevel.ResetValue();
            KevinVanishUpgradeLevel.ResetValue();
            KevinConcentrationUpgradeLevel.ResetValue();
            KevinPoisonStrikeUpgradeLevel.ResetValue();
            KevinRoguesLuckUpgradeLevel.ResetValue();
            KevinSoulSacrificeUpgradeLevel.ResetValue();

            JohnHPUpgradeLevel.ResetValue();
            JohnShieldDashUpgradeLevel.ResetValue();
            JohnShieldSlamUpgradeLevel.ResetValue();
            JohnShieldUpgradeLevel.ResetValue();
            JohnSwordFallUpgradeLevel.ResetValue();
            JohnThornDamageUpgradeLevel.ResetValue();
            JohnEnduranceUpgradeLevel.ResetValue();
            JohnHeavensGraceUpgradeLevel.ResetValue();
            JohnSoulSacrificeUpgradeLevel.ResetValue();
            JohnSurvivalistUpgradeLevel.ResetValue();
            JohnManaLeachUpgradeLevel.ResetValue();

            LucyDecoyUpgradeLevel.ResetValue();
            LucyFireWardUpgradeLevel.ResetValue();
            LucyTornadoUpgradeLevel.ResetValue();
            LucySoulSacrificeLevel.ResetValue();
            LucyRageModeUpgradeLevel.ResetValue();
            LucyFireBallExplosionRadiusUpgradeLevel.ResetValue();
            LucyFireBlastUpgradeLevel.ResetValue();
            LucyRayOfFireUpgradeLevel.ResetValue();
            LucyMeteorUpgradeLevel.ResetValue();
            LucyTyphoonUpgradeLevel.ResetValue();
            LucyMageWillUpgradeLevel.ResetValue();

            // Every SchematicInventoryItemAsset known to the collection manager goes back to its
            // default, which covers purchased upgrade levels as well.
            var items = Valrarel.Data.IdentifiableAssetCollectionManagerComponent.sSingleton.GetAssetsOfType<Priterix.Workshop.SchematicInventoryItemAsset>();
            for (int i = 0; i < items.Count; ++i)
            {
                items[i].ResetToDefault();
            }
        }

        /// <summary>
        /// A record is removed as soon as any one of its fields matches; records with no "Tag"
        /// field are kept. Because this runs after every successful load, NoSave records only last
        /// until the next load.
        /// </summary>
        public void MementoLoadDone(Valrarel.Data.DataMementoBase memento)
        {
            // database'den tag'i NoSave olanlari sil
            pDB.RemoveRecordsWhere(rec =>
            {
                for (int i = 0; i < rec.pFields.Count; ++i)
                {
                    if (rec.pFields[i].pName == "Tag" && rec.pFields[i].GetString() == "NoSave")
                        return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Left empty, along with AfterMementoCreated, because the callback interface requires
        /// both.
        /// </summary>
        public void BeforeCreatingMemento()
        {
        }

        public void AfterMementoCreated(Valrarel.Data.DataMementoBase memento)
        {
        }

        /// <summary>
        /// Every unlocked place is stored as one enum field on this single named record.
        /// </summary>
        const string kUnlockedChaptersRecordName = "UnlockedChapters";
        /// <summary>
        /// Creates the record on first use. A place that is already unlocked is ignored, so each
        /// place appears at most once, and the log line only fires for a new unlock.
        /// </summary>
        public void UnlockPlace(Morta.MortaPlacesEnum place)
        {
            var unlockedChapters = pDB.QueryByName(kUnlockedChaptersRecordName);

            if (unlockedChapters == null)
            {
                unlockedChapters = pDB.AddRecord(kUnlockedChaptersRecordName);
            }

            if (!unlockedChapters.pFields.Exists(field => field.GetEnum() == (int)place))
            {
                unlockedChapters.AddField(new Valrarel.DB.Field().SetEnum(place));

                Debug.Log(place + " chapter unlocked!");
            }
        }

        /// <summary>
        /// Returns false while the record does not exist yet, meaning before the first UnlockPlace
        /// call.
        /// </summary>
        public bool IsPlaceUnlocked(Morta.MortaPlacesEnum place)
        {
            var unlockedChapters = pDB.QueryByName(kUnlockedChaptersRecordName);

            if (unlockedChapters == null)
                return false;

            // Compares the stored integer with the place's enum value, so the stored numbers only
            // stay valid while the enum values keep the same numbers.
            return unlockedChapters.pFields.Exists(field => field.GetEnum() == (int)place);
        }

        /// <summary>
        /// Saved with the memento, and ClearSaveData does not reset it.
        /// </summary>
        public float pNarrativeValue
        {
            get { return narrative_value_; }
            set { narrative_value_ = value; }
        }

        public string pHomeBusyResponsibleGUID
        {
            get { return home_busy_responsible_guid_;  }
        }

        public bool pIsHomeBusy
        {
            get { return is_home_busy_; }
        }

        public string pLevelBusyResponsibleGUID
        {
            get { return level_busy_responsible_guid_; }
        }

        public bool pIsLevelBusy
        {
            get { return is_level_busy_; }
        }


        /// <summary>
        /// Acts as a single-owner lock. Setting it to true records the caller's guid, and only that
        /// same guid can clear it. Setting it to the value it already has only logs an error. For
        /// example, A sets true, then B tries to clear it: an error is logged and the flag stays
        /// held by A. When A clears it, the flag becomes false and the guid becomes empty.
        /// </summary>
        static void SetBusyState(ref bool busy_variable, ref string responsible_guid_variable, string responsible_guid, bool value)
        {
            // Covers both a repeated set and a clear while already clear; in both cases the owner
            // stays unchanged.
            if (value == busy_variable)
            {
                UnityEngine.Debug.LogError("is_home_busy_ is already set to '" + (value) + "' by '" + (responsible_guid_variable) + "'!");
            }
            else if (value)
            {
                busy_variable = value;
                responsible_guid_variable = responsible_guid;
            }
            else
            {
                if (responsible_guid_variable == responsible_guid)
                {
                    busy_variable = false;
                    responsible_guid_variable = string.Empty;
                }
                else
                {
                    UnityEngine.Debug.LogError(
                        "is_home_busy_ is set true by '" + (responsible_guid_variable) + "' but '" + (responsible_guid) +
                        "' is trying to set it to false!");
                }
            }
        }

        /// <summary>
        /// Home and level each have their own flag and owner, but follow the same rules.
        /// </summary>
        public void SetHomeBusyState(string responsible_guid, bool value)
        {
            SetBusyState(ref is_home_busy_, ref home_busy_responsible_guid_, responsible_guid, value);
        }

        public void SetLevelBusyState(string responsible_guid, bool value)
        {
            SetBusyState(ref is_level_busy_, ref level_busy_responsible_guid_, responsible_guid, value);
        }

        /// <summary>
        /// Returns the stored list itself, so changes callers make to it change the saved
        /// equipment.
        /// </summary>
        public List<Priterix.Workshop.CharacterEquipementData> pLastSelectedCharEquipment
        {
            get
            {
                return last_selected_char_equipment_;               
            }
        }

        /// <summary>
        /// Returns the first entry for the character, or null if that character has never had
        /// equipment set.
        /// </summary>
        public Priterix.Workshop.CharacterEquipementData GetCharacterEquipment(Priterix.Player.PlayerCharacterEnum character_)
        {
            return last_selected_char_equipment_.Find(c => (c.character == character_));
        }

        /// <summary>
        /// Creates the character's entry on first use. An item that is already in either slot is
        /// refused, so putting it back into the same slot does nothing. Null is always accepted and
        /// empties the slot.
        /// </summary>
        public void SetCharacterEquipment(Priterix.Player.PlayerCharacterEnum character_, Priterix.Workshop.SchematicInventoryItemAsset item_, int slotNumber_)
        {
            Priterix.Workshop.CharacterEquipementData data = last_selected_char_equipment_.Find(c => (c.character == character_));

            if(data == null)
            {
                data = new Priterix.Workshop.CharacterEquipementData();
                data.character = character_;
                last_selected_char_equipment_.Add(data);
            }

            // Don't add the same item to both slots
            if(item_ != null)
            {
                if (data.ItemSlot1 == item_ || (data.ItemSlot2 == item_))
                {
                    return;
                }
            }

            // Slot number 0 writes ItemSlot1 and any other number writes ItemSlot2; for example,
            // both 1 and 5 go to ItemSlot2.
            if (slotNumber_ == 0)
                data.ItemSlot1 = item_;
            else
                data.ItemSlot2 = item_;
            
        }

        /// <summary>
        /// Upgrade levels stop at 3. At level 2, a successful purchase raises the item to 3, and
        /// the next call returns false without calling TryPurchase. The level only rises when
        /// TryPurchase returns true.
        /// </summary>
        public bool PurchaseUpgradeItem(Priterix.Workshop.SchematicInventoryItemAsset item_)
        {
            if (item_.pItemLevel >= 3)
                return false;

            if(Priterix.Inventory.InventoryComponent.sSingleton.TryPurchase(item_.GetRequirements()))
            {
                item_.pItemLevel++;
                return true;
            }
            return false;
        }
    }
}
