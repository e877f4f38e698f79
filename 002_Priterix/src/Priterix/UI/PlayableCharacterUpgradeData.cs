/*
 * Asset holding one character's upgrade tree: the character enum, a portrait sprite and a list of
 * node entries. Each PlayerUpgradeDataCollection names the stat the node raises, the tree slot it
 * fills, the levels that unlock each rank and an optional prerequisite stat. The upgrade menu
 * picks the asset by character enum and loads each entry into the button at
 * upgrade_tree_node_number_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix.Player;

namespace Priterix.UI
{
    public class PlayableCharacterUpgradeData : ScriptableObject
    {
        [Serializable]
        public class SpriteStatPair : Pair<Sprite, SerializableStatAsset>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="sprite"></param>
            /// <param name="stat"></param>
            public SpriteStatPair(Sprite sprite, SerializableStatAsset stat) : base(sprite, stat) { }
        }
        [Serializable]
        public class PlayerUpgradeDataCollection
        {
            /// <summary>
            /// Player level needed for each rank, read in order; the number of entries the player
            /// has reached caps the node's rank.
            /// </summary>
            public int[] unlock_lvls_;

            /// <summary>
            /// When set, the node stays locked while this stat is zero, and the menu draws a line
            /// from the node whose stat this is.
            /// </summary>
            public StatAssetBase dependancy_stat_;
            public Sprite sprite;
            /// <summary>
            /// Index into the menu's button list that shows this entry.
            /// </summary>
            public int upgrade_tree_node_number_;
            public SerializableStatAsset stat;
            public string description;
            public PlayableCharacterUpgradeEnum upgrade_enum_;
            public string lock_description_ = "Locked";
        }


        #region Fields
        [SerializeField] PlayerCharacterEnum character_enum_;
        [SerializeField] Sprite player_sprite_;
        [SerializeField] List<PlayerUpgradeDataCollection> playerUpgrade_list_;
        #endregion

        #region Properties
        /// <summary>
        /// Player character enum.
        /// </summary>
        /// <value></value>
        public PlayerCharacterEnum pCharacterEnum { get { return character_enum_; } }

        /// <summary>
        /// Player sprite.
        /// </summary>
        /// <value></value>
        public Sprite pPlayerSprite { get { return player_sprite_; } }
        /// <summary>
        /// player upgrade list
        /// </summary>
        /// <value></value>
        public List<PlayerUpgradeDataCollection> pPlayerUpgradeList {get{return playerUpgrade_list_;}}

        #endregion
    }
}
