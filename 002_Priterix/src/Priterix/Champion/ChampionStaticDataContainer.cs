/*
 * Scene-wide holder for champion data: the indicator prefab, champion power lists per Morta place,
 * and chances for how many powers an elite enemy receives. Awake publishes the instance in
 * sSingleton and replaces any earlier one. Also defines the serializable place-to-powers pair and
 * the base class for champion powers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Morta;

namespace Priterix.Champion
{
    public class ChampionStaticDataContainer : MonoBehaviour
    {
        public static ChampionStaticDataContainer sSingleton;

        [SerializeField] Valrarel.Handle.PrefabHandle champion_indicator_;

        [SerializeField] List<MortaPlaceChampionPowerPair> chapterChampionData_;

        [SerializeField, Tooltip("The chance to add [index] powers to the spawned elite enemy.\nShould have a sum of 1.")]
        List<float> power_chances_;

        public enum ChampionType
        {
            Normal, Elite
        }
        public Valrarel.Handle.PrefabHandle pChampionIndicator
        {
            get { return champion_indicator_; }
        }
        public List<MortaPlaceChampionPowerPair> ChapterChampionData
        {
            get { return chapterChampionData_; }
        }

        public List<float> pPowerChances
        {
            get { return power_chances_; }
        }

        private void Awake()
        {
            sSingleton = this;
        }
    }
    [Serializable]
    public class MortaPlaceChampionPowerPair : Valrarel.Pair<MortaPlacesEnum, List<ChampionData>>
    {
    }
    /// <summary>
    /// Base for champion powers. Initialize and Nullify bind and unbind the owning enemy, and
    /// SetDamageStat is called on each clone by ChampionPowerPrefabHandleAsset.
    /// </summary>
    public abstract class ChampionPowerParent : MonoBehaviour
    {
        protected EnemyBase enemy_;
        protected Valrarel.Data.StatAssetBase PowerDamageStat;
        public void Initialize(EnemyBase owner)
        {
            enemy_ = owner;
        }
        public void Nullify()
        {
            enemy_ = null;
        }
        public void SetDamageStat(Valrarel.Data.StatAssetBase damage)
        {
            PowerDamageStat = damage;
        }
    }
}
