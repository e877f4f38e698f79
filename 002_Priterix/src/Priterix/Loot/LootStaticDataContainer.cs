/*
 * Serves as the scene-wide loot spawner that LootDropperComponent and other callers reach through
 * sSingleton, which Awake assigns. Drop makes a weighted pick over the loot types in loot_types_
 * and hands off to a per-type method. That method acquires an instance and either throws it with
 * PriterixUtility.Throw or places it directly. DropGameObject instead animates its object itself:
 * it records the object in four parallel lists that Update advances each frame. Each object moves
 * along a straight path, is lifted by a height curve and is rescaled by a scale curve until its
 * progress reaches 1.
 */
using System.Collections.Generic;
using UnityEngine;

using Valrarel;
using Valrarel.Data;
using Valrarel.FMOD;
using Valrarel.Handle;
using Valrarel.Utilities;

using Priterix.Player;
using Priterix.Inventory;
using Priterix.Rune;
using Priterix.Utilities;
using Priterix.VFX.Throw;
using Priterix.Workshop;

namespace Priterix.Loot
{
    public class LootStaticDataContainer : MonoBehaviour
    {
        #region EDITOR EXPOSED FIELDS
        [SerializeField] private float drop_duration_ = default;
        [SerializeField] private AnimationCurve drop_height_curve_ = default;
        [SerializeField] private AnimationCurve drop_scale_curve_ = default;
        [SerializeField] private float drop_curve_length_ = default;
        [SerializeField] private float drop_curve_height_ = default;
        /// <summary>
        /// Radius of the random offset that DropGameObject applies to the start point.
        /// </summary>
        [SerializeField] private float random_position_radius_ = default;
        /// <summary>
        /// Total spread in degrees around the requested direction; GetRandomDirection offsets the
        /// direction by up to half of it each way.
        /// </summary>
        [SerializeField] private float random_direction_degree_ = default;
        [SerializeField] private PrefabHandle health_globe_prefab_handle_ = default;
        [SerializeField] private PrefabHandle health_globe_throw_handle_ = default;
        /// <summary>
        /// Multiplied by the active floor number to cap how many crystals DropCrystal spawns.
        /// </summary>
        [SerializeField] private float crystal_max_count_per_floor_number_ = default;
        [SerializeField] private PrefabHandle crystal_prefab_ = default;
        [SerializeField] private List<GuidPrefabHandleAsset> divine_relics_prefab_handle_ = default;
        [SerializeField] private PrefabHandle rune_throw_handle_ = default;
        [SerializeField] private List<RunePrefabHandleAsset> rune_handles_ = default;
        [SerializeField] private PrefabHandle soul_throw_handle_ = default;
        [SerializeField] private InventoryItemHandle soul_inventory_asset_ = default;
        [SerializeField] private List<SchematicInventoryItemAsset> schematic_inventory_prefab_handle_ = default;
        [SerializeField] private PrefabHandle schematic_throw_handle_ = default;
        public CSVAsset item_CSV_asset = default;
        [SerializeField] private PrefabHandle common_part_throw_handle_ = default;
        [SerializeField] private InventoryItemHandle common_part_inventory_asset = default;
        [SerializeField] private PrefabHandle rare_part_throw_handle_ = default;
        [SerializeField] private InventoryItemHandle rare_part_inventory_asset = default;
        [SerializeField] private InventoryItemHandle epic_part_inventory_asset = default;
        #endregion

        #region PRIVATE 
        /// <summary>
        /// Order matters here: Drop walks the types in this order when it sums weights, which
        /// decides which part of the roll maps to which type. Types not listed here are never
        /// chosen by Drop.
        /// </summary>
        private List<LootTypeEnum> loot_types_ = default;
        #endregion

        #region INTERNAL AFFAIRS
        /// <summary>
        /// These four lists run in parallel, so index i in each describes the same object. Every
        /// add and remove must touch all four together.
        /// </summary>
        private List<GameObject> dropping_objects_ = default;
        private List<float> dropping_objects_time_ = default;
        private List<Vector2> dropping_objects_start_position_ = default;
        private List<Vector2> dropping_objects_direction_ = default;
        #endregion

        #region SETTERS AND GETTERS
        /// <summary>
        /// Assigned in Awake; if several instances exist, the last one to wake wins.
        /// </summary>
        public static LootStaticDataContainer sSingleton { get; private set; }
        #endregion

        #region UNITY METHODS
        private void Awake()
        {
            sSingleton = this;

            this.loot_types_ = new List<LootTypeEnum>();
            this.loot_types_.Add(LootTypeEnum.CommonPart);
            this.loot_types_.Add(LootTypeEnum.DivineRelic);
            this.loot_types_.Add(LootTypeEnum.Energy);
            this.loot_types_.Add(LootTypeEnum.HealthGlobe);
            this.loot_types_.Add(LootTypeEnum.PassiveItem);
            this.loot_types_.Add(LootTypeEnum.Powerup);
            this.loot_types_.Add(LootTypeEnum.Rune);
            this.loot_types_.Add(LootTypeEnum.Soul);
            this.loot_types_.Add(LootTypeEnum.RarePart);

            // DropGameObject and Update index these lists, so they are created here before any
            // drop can happen.
            this.dropping_objects_ = new List<GameObject>();
            this.dropping_objects_direction_ = new List<Vector2>();
            this.dropping_objects_start_position_ = new List<Vector2>();
            this.dropping_objects_time_ = new List<float>();
        }

        void Update()
        {
            this.UpdateDroppingObjects();
        }
        #endregion

        #region PUBLIC METHODS
        public InventoryItemHandle pSoulInventoryAsset
        {
            get { return this.soul_inventory_asset_; }
        }

        public InventoryItemHandle GetSoulInventoryAsset()
        {
            return this.soul_inventory_asset_;
        }
        public List<SchematicInventoryItemAsset> pSchematicInventoryItemAsset
        {
            get { return this.schematic_inventory_prefab_handle_; }
        }
        
        public InventoryItemHandle pCommonPartInventoryAsset
        {
            get { return this.common_part_inventory_asset; }
        }

        public InventoryItemHandle pRarePartInventoryAsset
        {
            get { return this.rare_part_inventory_asset; }
        }

        public InventoryItemHandle pEpicPartInventoryAsset
        {
            get { return this.epic_part_inventory_asset; }
        }
        #endregion

        #region PRIVATE METHODS
        private void UpdateDroppingObjects()
        {
            for (int i = 0; i < this.dropping_objects_.Count; i++)
            {
                float time = this.dropping_objects_time_[i];
                // Progress runs from 0 to 1 over drop_duration_ seconds of level time. With a 0.5
                // s duration and a 0.1 s frame, each frame adds 0.2 and the animation ends after
                // five frames. Clamping keeps the last step at exactly 1, so the final pose
                // matches the curve end.
                time = Mathf.Clamp(time + Time.pLevel.pDeltaTime / this.drop_duration_, 0.0f, 1.0f);
                this.dropping_objects_time_[i] = time;

                // The pose is applied before the removal check, so the object is left at its t = 1
                // pose when it leaves the lists.
                this.UpdateDroppingObjectPosition(i);
                if (time >= 1.0f)
                {
                    this.dropping_objects_.RemoveAt(i);
                    this.dropping_objects_time_.RemoveAt(i);
                    this.dropping_objects_start_position_.RemoveAt(i);
                    this.dropping_objects_direction_.RemoveAt(i);
                    // Stepping i back keeps the loop from skipping the element that shifted into
                    // the removed slot.
                    i--;
                }
            }
        }
        private void UpdateDroppingObjectPosition(int index)
        {
            Vector2 start_position = this.dropping_objects_start_position_[index];
            Vector2 normalized_direction = this.dropping_objects_direction_[index];
            float time = this.dropping_objects_time_[index];
            GameObject dropping_object = this.dropping_objects_[index];

            // The path is straight travel along the direction plus a vertical lift from the height
            // curve. With length 2, height 1, t 0.5 and a curve value of 1 at 0.5, the object sits
            // 1 unit along the direction and 1 unit up from its start.
            dropping_object.transform.position = start_position + normalized_direction * time * this.drop_curve_length_ + Vector2.up * this.drop_height_curve_.Evaluate(time) * drop_curve_height_;
            // Scale comes only from the curve and replaces whatever scale the instance had.
            dropping_object.transform.localScale = Vector2.one * drop_scale_curve_.Evaluate(time);
        }

        private Vector2 GetRandomDirection(Vector2 normalized_direction_)
        {
            // A zero vector gives an angle of 0, so the spread is then centred on the positive x
            // axis.
            float theta = Mathf.Atan2(normalized_direction_.y, normalized_direction_.x);
            // With random_direction_degree_ at 30, the angle moves by up to 15 degrees either way.
            theta += Mathf.Deg2Rad * UnityEngine.Random.Range(-this.random_direction_degree_ / 2.0f, this.random_direction_degree_ / 2.0f);
            return MathUtility.RadianToVector(theta);
        }

        /// <summary>
        /// Overload for callers that do not need the chosen type.
        /// </summary>
        public List<GameObject> Drop(Vector2 position, Vector2 normalized_direction, LootDropParameterAsset paramters, IStat luck_stat)
        {
            LootTypeEnum dropped_type;
            return this.Drop(position, normalized_direction, paramters, luck_stat, out dropped_type);
        }
        public List<GameObject> Drop(Vector2 position, Vector2 normalized_direction, LootDropParameterAsset paramters, IStat luck_stat, out LootTypeEnum dropped_type)
        {
            // The drop sound plays before a type is chosen, so it plays even when nothing ends up
            // spawning.
            FMODUtility.PlayFMODOneShot(position, "event:/Items/Loot/Common Drop");

            List<GameObject> result = null;

            // The first pass sums the weights of every type the asset defines; a type with no stat
            // is skipped and adds nothing.
            float cummulative_chance = 0.0f;
            for (int i = 0; i < this.loot_types_.Count; i++)
            {
                LootTypeEnum loot = this.loot_types_[i];
                IStat drop_stat = paramters.GetDropChance(loot);
                if (drop_stat != null)
                {
                    cummulative_chance += paramters.GetDropChance(loot).GetValue();
                }
            }

            // The roll lands anywhere from 0 to the total weight. With CommonPart 2, HealthGlobe 1
            // and Rune 1 the total is 4; a roll of 2.5 passes CommonPart (running total 2) and is
            // reached at HealthGlobe (running total 3).
            float normalized_chance = UnityEngine.Random.Range(0.0f, cummulative_chance);

            cummulative_chance = 0.0f;
            // The second pass repeats the same order and sums, so the running total first meets
            // the roll at the type whose weight range contains it.
            for (int i = 0; i < this.loot_types_.Count; i++)
            {
                LootTypeEnum loot = this.loot_types_[i];
                IStat drop_stat = paramters.GetDropChance(loot);
                if (drop_stat != null)
                {
                    cummulative_chance += paramters.GetDropChance(loot).GetValue();

                    if (cummulative_chance >= normalized_chance)
                    {
                        switch (loot)
                        {
                            case LootTypeEnum.DivineRelic:
                                result = this.DropDivineRelic(position, normalized_direction);
                                break;
                            case LootTypeEnum.Energy:
                                result = this.DropEnergy(position, normalized_direction);
                                break;
                            case LootTypeEnum.HealthGlobe:
                                result = this.DropHealthGlobe(position, normalized_direction);
                                break;
                            case LootTypeEnum.PassiveItem:
                                result = this.DropPassiveItem(position, normalized_direction);
                                break;
                            case LootTypeEnum.Powerup:
                                result = this.DropPowerup(position, normalized_direction);
                                break;
                            case LootTypeEnum.Rune:
                                result = this.DropRune(position, normalized_direction);
                                break;
                            case LootTypeEnum.Soul:
                                result = this.DropSoul(position, normalized_direction);
                                break;
                            case LootTypeEnum.CommonPart:
                                result = this.DropCommonPart(position, normalized_direction);
                                break;
                            case LootTypeEnum.RarePart:
                                result = this.DropRarePart(position, normalized_direction);
                                break;
                            default:
                                // Reached only if loot_types_ holds a type that this switch does
                                // not handle.
                                throw new System.ArgumentOutOfRangeException(nameof(loot));
                        }

                        dropped_type = loot;
                        return result;
                    }
                }
            }

            // Reached when no type defines a drop chance, because the second pass then never
            // compares against the roll; the caller receives null and the type None.
            Debug.LogError("Drop Chances For " + paramters.name + " Has a problem");
            dropped_type = LootTypeEnum.None;
            return null;
        }

        public GameObject DropGameObject(PrefabHandle object_prefab_handle, Vector2 position, Vector2 normalized_direction)
        {
            GameObject dropping_object = object_prefab_handle.AcquireInstance();
            // The start point is offset by a random angle and a random distance of up to
            // random_position_radius_.
            Vector2 dropping_position = position + Valrarel.Utilities.MathUtility.RadianToVector(Random.Range(0.0f, 2.0f * Mathf.PI)) * Random.Range(0.0f, random_position_radius_);
            Vector2 dropping_direction = this.GetRandomDirection(normalized_direction);

            this.dropping_objects_.Add(dropping_object);
            this.dropping_objects_time_.Add(0.0f);
            this.dropping_objects_start_position_.Add(dropping_position);
            this.dropping_objects_direction_.Add(dropping_direction);

            // Applying the pose at once puts the object at its t = 0 position right away instead
            // of waiting for the next Update.
            this.UpdateDroppingObjectPosition(this.dropping_objects_.Count - 1);

            return dropping_object;
        }

        public List<GameObject> DropDivineRelic(Vector2 position, Vector2 normalized_direction)
        {
            var players = GameManager.GameManagerComponent.sSingleton.GetPlayers();
            // The configured list is copied, and then every relic that any player already holds is
            // stripped out by GUID, leaving only relics nobody owns.
            var divine_relic_handles = this.divine_relics_prefab_handle_.CloneListNonRecursive();


            for (int i = 0; i < players.Count; i++)
            {
                DivineRelic.DivineRelicContainerComponent container = players[i].pDivineRelicContainer;
                int count = container.pRelicCount;

                for (int j = 0; j < count; j++)
                {
                    divine_relic_handles.RemoveAll((item) => item.pGUID == container.GetDivineRelicGUID(j));
                }
            }

            if (divine_relic_handles.Count > 0)
            {
                GuidPrefabHandleAsset randomRelic = Valrarel.Utilities.RandomUtility.GetRandomItem(divine_relic_handles);
                GameObject divine_relic = randomRelic.AcquireInstance();
                // Relics are placed at the drop point directly, with no throw or arc.
                divine_relic.transform.position = position;
                return new List<GameObject>() { divine_relic };
            }

            // When every relic is already owned, the first configured entry is spawned anyway.
            Debug.LogError("NO VALID DIVINE RELIC IS AVAILABLE. USING FIRST ENTRY.");

            GameObject fallback_relic = this.divine_relics_prefab_handle_[0].AcquireInstance();
            fallback_relic.transform.position = position;
            return new List<GameObject>() { fallback_relic };
        }

        public List<GameObject> DropPassiveItem(Vector2 position, Vector2 normalized_direction)
        {
            // Only schematics of which the inventory holds none can be picked. When no item comes
            // out, nothing is thrown and the returned list holds a single null entry.
            GameObject passive_item = this.schematic_inventory_prefab_handle_.FindAll(i => InventoryComponent.sSingleton.GetItemCount(i) == 0).GetRandomItem()?.AcquireInstance();
            if (passive_item != null)
            {
                PriterixUtility.Throw(this.schematic_throw_handle_, passive_item.transform, position, this.GetRandomDirection(normalized_direction));
            }
            return new List<GameObject>() { passive_item };
        }

        public List<GameObject> DropCrystal(Vector2 position, Vector2 normalized_direction)
        {
            List<GameObject> result = null;

            // The cap is the floor number times the per-floor factor, rounded up and at least 1.
            // For example, floor 3 with a factor of 0.5 gives ceil(1.5) = 2. The integer
            // Random.Range excludes its upper bound, so the count is then 1 or 2.
            int max_count = Mathf.CeilToInt(GameManager.GameManagerComponent.sSingleton.pActiveFloorData.pNumber * crystal_max_count_per_floor_number_);
            max_count = Mathf.Max(max_count, 1);
            int count = Random.Range(1, max_count + 1);
            if (count > 0)
            {
                result = new List<GameObject>();
            }
            for (int i = 0; i < count; i++)
            {
                // Crystals use the arc animation driven by Update instead of a throw.
                GameObject crystal = this.DropGameObject(this.crystal_prefab_, position, normalized_direction);
                result.Add(crystal);
            }

            return result;
        }

        public List<GameObject> DropEnergy(Vector2 position, Vector2 normalized_direction)
        {
            return null;
        }

        public List<GameObject> DropRune(Vector2 position, Vector2 normalized_direction)
        {
            var players = GameManager.GameManagerComponent.sSingleton.GetPlayers();

            // A rune qualifies when at least one player has its character, its requirement stat is
            // above zero, and that same player does not already own a rune of its type. One
            // qualifying rune is then picked at random.
            GameObject rune = this.rune_handles_.FindAll((r) =>
            {
                return players.Exists((player) =>
                {
                    bool isPlayerType = player.pPlayerDescription.pPlayerCharacterEnum == r.character_;
                    bool isRuneUnlocked = r.rune_stat_requirement.GetValue() > 0.0f;
                    bool hasNoRune = !player.pRuneManager.HasRune(r.rune_type_);

                    return isPlayerType && isRuneUnlocked && hasNoRune;
                });
            }).GetRandomItem()?.AcquireInstance();
            // A null pick skips the throw, and the returned list then holds a single null entry.
            if (rune != null)
            {
                PriterixUtility.Throw(this.rune_throw_handle_, rune.transform, position, this.GetRandomDirection(normalized_direction));
            }

            return new List<GameObject>() { rune };
        }

        /// <summary>
        /// Health globes, souls, common parts and rare parts each spawn one instance and throw it
        /// in a randomised direction, with no availability check.
        /// </summary>
        public List<GameObject> DropHealthGlobe(Vector2 position, Vector2 normalized_direction)
        {
            GameObject health_globe = this.health_globe_prefab_handle_.AcquireInstance();
            PriterixUtility.Throw(this.health_globe_throw_handle_, health_globe.transform, position, this.GetRandomDirection(normalized_direction));
            return new List<GameObject>() { health_globe };
        }

        public List<GameObject> DropPowerup(Vector2 position, Vector2 normalized_direction)
        {
            return null;
        }

        public List<GameObject> DropSoul(Vector2 position, Vector2 normalized_direction)
        {
            GameObject soul = this.soul_inventory_asset_.AcquireInstance();
            PriterixUtility.Throw(this.soul_throw_handle_, soul.transform, position, this.GetRandomDirection(normalized_direction));

            return new List<GameObject>() { soul };
        }

        public List<GameObject> DropCommonPart(Vector2 position, Vector2 normalized_direction)
        {
            GameObject part = this.common_part_inventory_asset.AcquireInstance();
            PriterixUtility.Throw(this.common_part_throw_handle_, part.transform, position, this.GetRandomDirection(normalized_direction));

            return new List<GameObject>() { part };
        }

        public List<GameObject> DropRarePart(Vector2 position, Vector2 normalized_direction)
        {
            GameObject part = this.rare_part_inventory_asset.AcquireInstance();
            PriterixUtility.Throw(this.rare_part_throw_handle_, part.transform, position, this.GetRandomDirection(normalized_direction));

            return new List<GameObject>() { part };
        }
        #endregion
    }
}
