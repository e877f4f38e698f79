/*
 * Holds bookkeeping for placing rooms. An option records a branch and node position, an additive
 * flag and the generators it conflicts with. A generator capsule points to a room generator asset
 * by GUID, adds a dynamic GUID and owner text, and tracks its placement state. Cancel returns it
 * to NotSetYet and counts the cancellation, while Set and NoOption only change the state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Data;

namespace Priterix.LevelGeneration
{
	public class TileContainerCapsuleOption
	{
		public TileContainerCapsuleOption(int branch_index, 
											int node_index_in_branch, 
											bool is_additive, 
											List<TileContainerGeneratorCapsule> conflicting_tile_container_generators)
		{
			pBranchIndex = branch_index;
			pNodeIndexInBranch = node_index_in_branch;
			pIsAdditive = is_additive;
			pConflictingTileContainerGenerators = conflicting_tile_container_generators;
		}

		public int pBranchIndex { get; set; }
		public int pNodeIndexInBranch { get; set; }
		public bool pIsAdditive { get; set; }
		public List<TileContainerGeneratorCapsule> pConflictingTileContainerGenerators { get; set; }
		/// <summary>
		/// A null list and an empty list both mean no conflict.
		/// </summary>
		public bool pIsConflicting { get { return pConflictingTileContainerGenerators != null && pConflictingTileContainerGenerators.Count > 0; } }
	}

	[Serializable]
	public class TileContainerGeneratorCapsule
	{
		public TileContainerGeneratorCapsule(RoomGeneratorAsset tile_container_generator_asset,
												string dynamic_guid,
												string owner_name)
		{
			// The owner name in the message identifies which room lacks its asset.
			if(tile_container_generator_asset == null)
			{
				throw new Exception("Room generator asset is null! room owner name: " + owner_name);
			}

			pTileContainerGeneratorAssetGUID = tile_container_generator_asset.pGUID;
			pDynamicGUID = dynamic_guid;
			pOwnerText = owner_name;
			CanceledCount = 0;
			pState = TileContainerGeneratorCapsuleStateEnum.NotSetYet;
		}

		public TileContainerGeneratorCapsule()
		{
			//===== Empty constructor for serialization purpose =====//
		}

		public string pTileContainerGeneratorAssetGUID { get; set; }
		public string pDynamicGUID { get; set; }
		public int CanceledCount { get; private set; }
		public TileContainerGeneratorCapsuleStateEnum pState { get; private set; }
		public string pOwnerText { get; private set; }

		/// <summary>
		/// The count is never reset. After two cancels and a Set, CanceledCount stays 2.
		/// </summary>
		public void Cancel()
		{
			pState = TileContainerGeneratorCapsuleStateEnum.NotSetYet;
			CanceledCount++;
		}

		public void Set()
		{
			pState = TileContainerGeneratorCapsuleStateEnum.Set;
		}

		public void NoOption()
		{
			pState = TileContainerGeneratorCapsuleStateEnum.NoOption;
		}
	}
} // Priterix.LevelGeneration namespace
