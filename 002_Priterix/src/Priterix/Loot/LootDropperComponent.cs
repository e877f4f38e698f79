/*
 * Rolls loot for one object, either a single configured item with its own chance or a list of
 * entries that are each tried on their own and handed to LootStaticDataContainer.sSingleton for
 * spawning. The drop_specific_loot_ flag picks the mode, and each setter flips it, so whichever
 * setter ran last decides what Drop does. Callers pass the object that caused the drop, whose luck
 * stat is read if it has one, or pass the luck stat directly, along with a throw direction.
 */
using System.Collections.Generic;
using UnityEngine;

using Priterix.Utilities;

namespace Priterix.Loot
{
    [DisallowMultipleComponent]
    public class LootDropperComponent : MonoBehaviour
    {
        #region EDITOR EXPOSED FIELDS
        /// <summary>
        /// Each entry pairs a loot parameter asset (pPair1) with a chance stat (pPair2). The list
        /// mode rolls against that chance stat.
        /// </summary>
        [SerializeField] private List<LootDropParametersChance> drop_paramters_chance_ = default;
        [SerializeField] private bool drop_specific_loot_ = default;
        [SerializeField] private Valrarel.Handle.InstantiatorHandle specific_loot_handle_ = default;
        [SerializeField] private Valrarel.Handle.PrefabHandle specific_loot_throw_handle_ = default;
        /// <summary>
        /// Chance passed to TryChance when drop_specific_loot_ is set; it defaults to a constant
        /// 1.0.
        /// </summary>
        [SerializeField] private Valrarel.Data.StatNodeReference specific_loot_chance_ = Valrarel.Data.StatNodeReference.CreateConstMode(1.0f);
        #endregion

        #region EVENTS
		public event System.Action<LootTypeEnum, LootDropperComponent> OnItemDropped;
		/// <summary>
		/// Raised only in list mode, and only when no entry passed its roll during a Drop call.
		/// </summary>
		public event System.Action<LootDropperComponent> OnDropChanceFailed;
        #endregion

        #region SETTERS AND GETTERS
        public List<LootDropParametersChance> pDropParametersChance
        {
            get { return this.drop_paramters_chance_; }
            set { this.drop_paramters_chance_ = value; }
        }
        public void SetDropParameters(List<LootDropParametersChance> drop_paramters_chance)
        {
            this.drop_specific_loot_ = false;
            this.drop_paramters_chance_ = drop_paramters_chance;
        }
        public void SetSpecificDropParameters(
           Valrarel.Handle.InstantiatorHandle specific_loot_handle,
           Valrarel.Handle.PrefabHandle specific_loot_throw_handle,
           Valrarel.Data.StatNodeReference specific_loot_chance)
        {
            this.drop_specific_loot_ = true;
            this.specific_loot_handle_ = specific_loot_handle;
            this.specific_loot_throw_handle_ = specific_loot_throw_handle;
            this.specific_loot_chance_ = specific_loot_chance;
        }
        #endregion

        #region PUBLIC METHODS
        public void Drop(MonoBehaviour drop_maker, Vector2 direction)
        {
            try
            {
                // The luck stat stays null when drop_maker does not implement ILuck, and the other
                // overload then uses a luck of 1. Any exception thrown while dropping is logged
                // here instead of propagated.
                Valrarel.Data.IStat luck_stat = (drop_maker as Stat.ILuck)?.GetLuckStat();

                Drop(luck_stat, direction);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Problem on droping loot: " + e.ToString());
            }
        }

        public void Drop(Valrarel.Data.IStat luck_stat, Vector2 direction)
        {
            if (this.drop_specific_loot_)
            {
                // Specific mode raises neither event, whether or not the item drops.
                if (Valrarel.Utilities.RandomUtility.TryChance(specific_loot_chance_.GetValue()))
                {
                    GameObject specfic_loot_instance = this.specific_loot_handle_.AcquireInstance();
                    PriterixUtility.Throw(specific_loot_throw_handle_, specfic_loot_instance.transform, this.transform.position, direction == Vector2.zero ? Vector2.zero : direction.normalized);
                }
            }
            else
            {
                // Luck divides the roll, so higher luck makes each entry more likely to drop. With
                // luck 2, a roll of 0.6 becomes 0.3 and passes a chance of 0.4, which a luck of 1
                // would fail.
                float luck_value = luck_stat != null ? luck_stat.GetValue() : 1.0f;
                bool loot_drops = false;

                // Every entry is rolled separately, so one call can drop several items and raises
                // OnItemDropped once per success.
                for (int i = 0; i < this.drop_paramters_chance_.Count; i++)
                {
                    if (UnityEngine.Random.value / luck_value < this.drop_paramters_chance_[i].pPair2.GetValue())
                    {
                        LootDropParameterAsset loot_paramters = this.drop_paramters_chance_[i].pPair1;
                        LootTypeEnum loot_type;
                        // The container picks the concrete loot type from the parameter asset and
                        // reports it back through loot_type.
                        LootStaticDataContainer.sSingleton.Drop(this.transform.position, direction == Vector2.zero ? Vector2.zero : direction.normalized, loot_paramters, luck_stat, out loot_type);

                        loot_drops = true;

                        this.OnItemDropped?.Invoke(loot_type, this);
                    }
                }

                if (!loot_drops)
                {
                    this.OnDropChanceFailed?.Invoke(this);
                }
            }
        }
        #endregion
    }
}
