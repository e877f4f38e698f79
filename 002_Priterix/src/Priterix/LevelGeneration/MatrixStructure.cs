/*
 * Builds a level's room layout as a main path plus branches of generator capsules, then flattens
 * it into parallel lists indexed by tile container ID. CreateMatrixStructure first fills the main
 * path and the configured branches with the default generator. ApplyTileContainerGeneratorAssets
 * then places each requested capsule by replacing a path node or attaching a one-room branch,
 * evicting conflicting capsules when no free spot exists. CreateFinalData writes main path rooms
 * first, then each branch in order, recording source room, address, path type and door flags. The
 * public getters read those lists, and GetTileContainerCreationPlan orders rooms so each comes
 * after its source.
 */
using Valrarel;
using Valrarel.Data;
using Valrarel.Pool;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration
{
	using Priterix.Castle;
	using Priterix.Morta;
	using Priterix.Utilities;

	[Serializable]
	public class MatrixStructure
	{
		private const string kDefaultRoomsOwnerText = "";

		public MortaPlacesEnum pPlace { get; private set; }

		public List<TileContainerGeneratorCapsule> pTileContainersGeneratorCapsules { get; private set; }

		/// <summary>
		/// Marked [NonSerialized], so only CreateFinalData fills it. It holds one entry per room,
		/// indexed by tile container ID like the public lists.
		/// </summary>
		[NonSerialized]
		private List<TileContainerDataCollection> tile_containers_data_collection_;

		/// <summary>
		/// The ID of the room each room hangs from. Main path room i gets i-1, so the first room
		/// has -1. The first room of a branch gets the ID of its attachment node, and later branch
		/// rooms get the preceding room's ID.
		/// </summary>
		public List<int> pTileContainersSourceID { get; private set; }

		public List<int> pTileContainersBranchIndex { get; private set; }

		public List<int> pTileContainersLocationInBranch { get; private set; }

		/// <summary>
		/// SidePath marks only the first room of a branch. Every other room gets MainPath,
		/// including the rest of each branch.
		/// </summary>
		public List<PathTypeEnum> pTileContainersPathTypeEnum { get; private set; }

		/// <summary>
		/// The number of branches whose first room attaches to this room.
		/// </summary>
		public List<int> pTileContainersConnectedSideDoors { get; private set; }

		public List<bool> pTileContainersHaveEntranceDoor { get; private set; }

		public List<bool> pTileContainersHaveExitDoor { get; private set; }

		public int pTileContainersCount
		{
			get
			{
				return pTileContainersSourceID.Count;
			}
		}

		/// <summary>
		/// The out list starts with the default generator, and GetRandomRoomCapsuleList may add
		/// more assets to it. Callers need this list to resolve every capsule GUID in the returned
		/// structure.
		/// </summary>
		public static MatrixStructure CreateMatrixStructure(MortaPlacesEnum place, LevelStructureParameters structure_parameters, out List<RoomGeneratorAsset> tile_container_generators)
		{
			List<TileContainerGeneratorCapsule> main_path;
			List<BranchStructure> branches;
			CreateDefaultStructure(place, structure_parameters, out main_path, out branches, out tile_container_generators);
			// Placement must run on the default layout: its options index nodes of main_path and
			// branches, and it can remove or append branches before the lists are flattened.
			ApplyTileContainerGeneratorAssets(place, structure_parameters, ref main_path, ref branches, ref tile_container_generators);
			MatrixStructure structure = new MatrixStructure();
			structure.pPlace = place;
			structure.CreateFinalData(main_path, branches, tile_container_generators);
			Debug.Log(structure.GetRoomTypesCountLog(tile_container_generators));
			Debug.Log(structure.GetRoomStructureLog(tile_container_generators));
			return structure;
		}

		/// <summary>
		/// Each node gets a fresh default capsule with empty strings, so capsules stay distinct
		/// objects for GetCapsuleLocation's == search.
		/// </summary>
		private static void CreateDefaultStructure(MortaPlacesEnum place, LevelStructureParameters structure_parameters, out List<TileContainerGeneratorCapsule> main_path, out List<BranchStructure> branches, out List<RoomGeneratorAsset> tile_container_generators)
		{
			CargoComponent CargoComponent = CargoComponent.sSingleton;
			tile_container_generators = new List<RoomGeneratorAsset>();
			//	The main path
			int main_path_tile_containers_count = structure_parameters.pMainPathLengthRange.GetRandomInt();
			main_path = new List<TileContainerGeneratorCapsule>();
			for (int i = 0; i < main_path_tile_containers_count; i++)
			{
				main_path.Add(new TileContainerGeneratorCapsule(structure_parameters.pRooms.pDefaultTileContainerGenerator, string.Empty, string.Empty));
			}
			// The default generator is registered once, so GUID lookups for every default capsule
			// below resolve through Architect.GetTileContainerGenerator.
			tile_container_generators.Add(structure_parameters.pRooms.pDefaultTileContainerGenerator);

			// The branches
			branches = new List<BranchStructure>();
			int branch_count = structure_parameters.pBranches.Count;
			for (int branch_index = 0; branch_index < branch_count; branch_index++)
			{
				BranchParameters branch_parameters = structure_parameters.pBranches[branch_index];
				int branch_tile_containers_count = branch_parameters.pLengthRange.GetRandomInt();

				int source_branch_index = branch_parameters.pSourceBranchIndex;
				// A source index of -1 selects the main path. Any other value must index a branch
				// already added earlier in this loop.
				List<TileContainerGeneratorCapsule> source_path = GetPath(source_branch_index, main_path, branches);

				int source_path_node_count = source_path.Count;
				int source_connection_location = Architect.SelectTileContainerIndexAtPath(source_path_node_count, branch_parameters.pConnectionLocationRange);

				int source_node_max_con_points = Architect.GetTileContainerGenerator(tile_container_generators, source_path[source_connection_location].pTileContainerGeneratorAssetGUID).GetStructureGenerator().GetMaxConnectableSideDoors(place);
				int source_node_con_count = GetTileContainerCurrentConnectedSideDoors(main_path, branches, source_branch_index, source_connection_location).Count;
				// The branch attaches only if the randomly chosen node still has a spare side door
				// beyond the branches already connected there.
				if (source_node_max_con_points > source_node_con_count)
				{
					BranchStructure branch_structure = new BranchStructure(source_branch_index, source_connection_location, branch_tile_containers_count, structure_parameters.pRooms.pDefaultTileContainerGenerator, string.Empty);
					branches.Add(branch_structure);
				}
				else
				{
					int first_connection_index;
					int last_connection_index;
					// The chosen node was full, so the whole connection range is scanned for any
					// node with spare capacity.
					Architect.GetTileContainersIndexRangeAtPath(source_path_node_count, branch_parameters.pConnectionLocationRange, out first_connection_index, out last_connection_index);
					bool has_free_node = false;
					for (int node_index = first_connection_index; node_index <= last_connection_index && !has_free_node; node_index++)
					{
						int node_max_con_points = Architect.GetTileContainerGenerator(tile_container_generators, source_path[node_index].pTileContainerGeneratorAssetGUID).GetStructureGenerator().GetMaxConnectableSideDoors(place);
						has_free_node = node_max_con_points > GetTileContainerCurrentConnectedSideDoors(main_path, branches, source_branch_index, node_index).Count;
					}
					if (!has_free_node)
					{
						throw (new Exception("No free side door for branch " + branch_index));
					}
					// A free node exists, so the same branch is retried with fresh random length
					// and location. For example, if nodes 2..4 are allowed and only node 4 is
					// free, rolls repeat until node 4 is picked.
					branch_index--;
				}
			}
		}

		/// <summary>
		/// Cycles round-robin over the requested capsules. con_fail_counter counts consecutive
		/// capsules found not in NotSetYet and resets after each attempt. The loop ends only after
		/// a full lap of Count such skips. For example, with 3 capsules all set, the counter
		/// reaches 3 and the loop stops.
		/// </summary>
		private static void ApplyTileContainerGeneratorAssets(MortaPlacesEnum place, LevelStructureParameters structure_parameters, ref List<TileContainerGeneratorCapsule> main_path, ref List<BranchStructure> branches, ref List<RoomGeneratorAsset> tile_container_generators)
		{
			List<TileContainerGeneratorCapsule> tile_containers_generator_capsules = structure_parameters.pRooms.GetRandomRoomCapsuleList(ref tile_container_generators);

			int current_tile_container_generator_id = 0;
			int con_fail_counter = 0;
			// An empty list skips the loop, which also keeps the modulo below from dividing by
			// zero.
			if (tile_containers_generator_capsules.Count > 0)
			{
				do
				{
					TileContainerGeneratorCapsule tile_container_generator_capsule = tile_containers_generator_capsules[current_tile_container_generator_id];
					if (tile_container_generator_capsule.pState == TileContainerGeneratorCapsuleStateEnum.NotSetYet)
					{
						ApplyTileContainerGeneratorCapsule(place, structure_parameters, tile_container_generator_capsule, ref main_path, ref branches, tile_container_generators);
						con_fail_counter = 0;
					}
					else
					{
						con_fail_counter++;
					}
					current_tile_container_generator_id = (++current_tile_container_generator_id) % tile_containers_generator_capsules.Count;
				} while (con_fail_counter < tile_containers_generator_capsules.Count);
			}
		}

		/// <summary>
		/// Counts capsules still in the NotSetYet state by a linear scan.
		/// </summary>
		private static int GetNotSetYet(List<TileContainerGeneratorCapsule> tile_containers_generator_capsule)
		{
			int not_set_yet_count = 0;
			for (int i = 0; i < tile_containers_generator_capsule.Count; i++)
			{
				if (tile_containers_generator_capsule[i].pState == TileContainerGeneratorCapsuleStateEnum.NotSetYet)
				{
					not_set_yet_count++;
				}
			}
			return not_set_yet_count;
		}

		/// <summary>
		/// Places one capsule. First it tries a random conflict-free option. Failing that, it picks
		/// the cheapest option whose conflicting capsules can all be evicted, evicts them, and uses
		/// it. If neither exists, the capsule is marked NoOption.
		/// </summary>
		private static void ApplyTileContainerGeneratorCapsule(MortaPlacesEnum place, LevelStructureParameters structure_parameters, TileContainerGeneratorCapsule tile_container_generator_capsule, ref List<TileContainerGeneratorCapsule> main_path, ref List<BranchStructure> branches, List<RoomGeneratorAsset> tile_container_generators)
		{
			// A conflicting capsule already canceled more than 5 times can no longer be evicted,
			// which limits capsules repeatedly displacing each other.
			int max_cancel_count = 5;
			RoomGeneratorAsset generator_asset = Architect.GetTileContainerGenerator(tile_container_generators, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID);
			List<TileContainerCapsuleOption> options = GetOptions(place, structure_parameters, tile_container_generator_capsule, main_path, branches, tile_container_generators);
			if (options == null)
			{
				// GetOptions returns null both when the generator has no placement parameters and
				// when none of its candidate nodes is applicable.
				throw (new Exception("No option found for '" + generator_asset.name + "'"));
			}
			TileContainerCapsuleOption selected_option = GetRandomApplicableOption(options);
			if (selected_option == null && options != null && options.Count > 0)
			{
				// A pooled list, returned to the pool after the selection below.
				List<TileContainerCapsuleOption> cancelable_options = ListPoolComponent.sSingleton.AcquireList<TileContainerCapsuleOption>();
				for (int i = 0; i < options.Count; i++)
				{
					bool is_cancelable = true;
					TileContainerCapsuleOption option = options[i];
					for (int j = 0; j < option.pConflictingTileContainerGenerators.Count; j++)
					{
						TileContainerGeneratorCapsule con_capsule = option.pConflictingTileContainerGenerators[j];
						// A conflict sitting first in a branch flagged as default blocks the whole
						// option, whatever its generator.
						if (IsCapsuleInstalledAtDefaultBranchStart(con_capsule, main_path, branches))
						{
							is_cancelable = false;
							break;
						}
						//	con with default must be only last resort
						if (con_capsule.pTileContainerGeneratorAssetGUID != structure_parameters.pRooms.pDefaultTileContainerGenerator.pGUID)
						{
							if (con_capsule.CanceledCount > max_cancel_count)
							{
								is_cancelable = false;
								break;
							}
							// A non-default conflict is evictable only if it would have at least
							// two placement options of its own to fall back on.
							List<TileContainerCapsuleOption> con_options = GetOptions(place, structure_parameters, con_capsule, main_path, branches, tile_container_generators);
							if (con_options == null || con_options.Count <= 1)
							{
								is_cancelable = false;
								break;
							}
							ListExtensions.ReleaseToPool(con_options);
						}
					}
					if (is_cancelable)
					{
						cancelable_options.Add(option);
					}
				}
				if (cancelable_options.Count > 0)
				{
					// Sorts ascending by conflict count, with ties broken by the highest
					// CanceledCount among each option's conflicts. For example, with one conflict
					// each, canceled 3 and 0 times, the option whose conflict was canceled 0 times
					// comes first.
					cancelable_options.Sort((capsule1, capsule2) =>
					{
						if (capsule1.pConflictingTileContainerGenerators.Count > capsule2.pConflictingTileContainerGenerators.Count)
						{
							return 1;
						}
						if (capsule1.pConflictingTileContainerGenerators.Count < capsule2.pConflictingTileContainerGenerators.Count)
						{
							return -1;
						}
						int max_cancel_count_of_capsule1 = 0;
						for (int j = 0; j < capsule1.pConflictingTileContainerGenerators.Count; j++)
						{
							max_cancel_count_of_capsule1 = Mathf.Max(max_cancel_count_of_capsule1, capsule1.pConflictingTileContainerGenerators[j].CanceledCount);
						}
						int max_cancel_count_of_capsule2 = 0;
						for (int j = 0; j < capsule2.pConflictingTileContainerGenerators.Count; j++)
						{
							max_cancel_count_of_capsule2 = Mathf.Max(max_cancel_count_of_capsule2, capsule2.pConflictingTileContainerGenerators[j].CanceledCount);
						}
						return max_cancel_count_of_capsule1 - max_cancel_count_of_capsule2;
					});
					selected_option = cancelable_options[0];
					// The conflicts are evicted before the capsule is written into the freed spot
					// below.
					CancelTileContainerCapsuleOption(structure_parameters, selected_option, main_path, branches);
				}
				ListExtensions.ReleaseToPool(cancelable_options);
			}
			if (selected_option == null)
			{
				System.Text.StringBuilder log_messege = new System.Text.StringBuilder();
				log_messege.Append("No option left for '");
				log_messege.Append(generator_asset.pTileContainerGeneratorName);
				log_messege.Append("' tile contaienr generator.");
				LogUtility.Log("Architect", log_messege.ToString(), LogTypeEnum.Warning);
				tile_container_generator_capsule.NoOption();
			}
			else
			{
				// An additive option appends a new one-room branch attached at the chosen node.
				// Otherwise the capsule overwrites that node in its path.
				if (selected_option.pIsAdditive)
				{
					branches.Add(new BranchStructure(selected_option.pBranchIndex, selected_option.pNodeIndexInBranch, new List<TileContainerGeneratorCapsule>() { tile_container_generator_capsule }));
				}
				else
				{
					SetTileContainerGeneratorAsset(selected_option.pBranchIndex, selected_option.pNodeIndexInBranch, tile_container_generator_capsule, main_path, branches);
				}
				tile_container_generator_capsule.Set();
			}
			ListExtensions.ReleaseToPool(options);
		}

		/// <summary>
		/// GetCapsuleLocation reports -1 for the main path and -2 when the capsule is not found, so
		/// both fail the branch_index &gt;= 0 test.
		/// </summary>
		static private bool IsCapsuleInstalledAtDefaultBranchStart(TileContainerGeneratorCapsule capsule, List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches)
		{
			int branch_index;
			int location_in_branch;
			GetCapsuleLocation(capsule, main_path, branches, out branch_index, out location_in_branch);
			return branch_index >= 0 && location_in_branch == 0 && branches[branch_index].pIsDefaultBranch;
		}

		/// <summary>
		/// A conflict that starts a non-default branch takes the whole branch with it. Any other
		/// conflict is overwritten by a fresh default capsule. The location is looked up again for
		/// each conflict, so a branch removed earlier in the loop does not leave stale indices.
		/// </summary>
		private static void CancelTileContainerCapsuleOption(LevelStructureParameters structure_parameters, TileContainerCapsuleOption option, List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches)
		{
			for (int con_id = 0; con_id < option.pConflictingTileContainerGenerators.Count; con_id++)
			{
				TileContainerGeneratorCapsule con_capsule = option.pConflictingTileContainerGenerators[con_id];
				int branch_index;
				int location_in_branch;
				GetCapsuleLocation(con_capsule, main_path, branches, out branch_index, out location_in_branch);
				if (branch_index >= 0 && location_in_branch == 0 && !branches[branch_index].pIsDefaultBranch)
				{
					branches.RemoveAt(branch_index);
				}
				else
				{
					SetTileContainerGeneratorAsset(branch_index, location_in_branch, new TileContainerGeneratorCapsule(structure_parameters.pRooms.pDefaultTileContainerGenerator, string.Empty, string.Empty), main_path, branches);
				}
				con_capsule.Cancel();
			}
		}

		/// <summary>
		/// Searches the main path first, then each branch in order, matching with ==. A main path
		/// hit gives branch -1. A miss gives branch -2 and location -1.
		/// </summary>
		private static void GetCapsuleLocation(TileContainerGeneratorCapsule tile_container_generator_capsule, List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches, out int branch_index, out int location_in_branch)
		{
			for (int i = 0; i < main_path.Count; i++)
			{
				if (main_path[i] == tile_container_generator_capsule)
				{
					branch_index = -1;
					location_in_branch = i;
					return;
				}
			}
			for (int i = 0; i < branches.Count; i++)
			{
				BranchStructure branch = branches[i];
				for (int j = 0; j < branch.pPathRooms.Count; j++)
				{
					if (branch.pPathRooms[j] == tile_container_generator_capsule)
					{
						branch_index = i;
						location_in_branch = j;
						return;
					}
				}
			}
			branch_index = -2;
			location_in_branch = -1;
		}

		/// <summary>
		/// Turns each placement option whose branch index is below branches.Count (including -1 for
		/// the main path) into one candidate per node in its location range. The list comes from
		/// the pool and is created only when the first applicable candidate appears, so null means
		/// no candidates. Callers release it.
		/// </summary>
		private static List<TileContainerCapsuleOption> GetOptions(MortaPlacesEnum place, LevelStructureParameters structure_parameters, TileContainerGeneratorCapsule tile_container_generator_capsule, List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches, List<RoomGeneratorAsset> tile_container_generators)
		{
			RoomPlacementParameters placement_parameters = structure_parameters.pRooms.GetPlacementOptions(tile_container_generator_capsule.pTileContainerGeneratorAssetGUID);
			if(placement_parameters == null)
			{
				return null;
			}
			List<TileContainerCapsuleOption> options = null;
			for (int i = 0; i < placement_parameters.pPlacementOptions.Count; i++)
			{
				RoomPlacementOptionParameters placement_option = placement_parameters.pPlacementOptions[i];
				int branch_index = placement_option.pBranchIndex;
				if (branch_index < branches.Count)
				{
					List<TileContainerGeneratorCapsule> path = GetPath(branch_index, main_path, branches);
					int selection_first_index;
					int selection_last_index;
					Architect.GetTileContainersIndexRangeAtPath(path.Count, placement_option.pLocationRange, out selection_first_index, out selection_last_index);
					for (int node_index = selection_first_index; node_index <= selection_last_index; node_index++)
					{
						TileContainerGeneratorCapsule target_capsule = path[node_index];
						RoomGeneratorAsset target_generator_asset = Architect.GetTileContainerGenerator(tile_container_generators, target_capsule.pTileContainerGeneratorAssetGUID);
						List<TileContainerGeneratorCapsule> conflicts = null;
						bool is_a_applicable_option = true;
						if (placement_option.pIsAdditive == false)
						{
							// Replacing a node that already holds a non-default room makes that
							// room a conflict.
							if (target_generator_asset != structure_parameters.pRooms.pDefaultTileContainerGenerator)
							{
								if (conflicts == null)
								{
									conflicts = new List<TileContainerGeneratorCapsule>();
								}
								conflicts.Add(target_capsule);
							}
							List<TileContainerGeneratorCapsule> con_sidedoor_capsules = GetTileContainerCurrentConnectedSideDoors(main_path, branches, branch_index, node_index);
							int max_con_point = placement_parameters.pRoomAsset.GetStructureGenerator().GetMaxConnectableSideDoors(place);
							// The incoming room must hold every branch already attached. With a
							// maximum of 1 and 2 attached branches, both branch starts become
							// conflicts.
							if (max_con_point < con_sidedoor_capsules.Count)
							{
								if (conflicts == null)
								{
									conflicts = con_sidedoor_capsules;
								}
								else
								{
									conflicts.AddRange(con_sidedoor_capsules);
								}
							}
						}
						else
						{
							List<TileContainerGeneratorCapsule> con_sidedoor_capsules = GetTileContainerCurrentConnectedSideDoors(main_path, branches, branch_index, node_index);
							int max_con_point = target_generator_asset.GetStructureGenerator().GetMaxConnectableSideDoors(place);
							// An added branch needs one more free door than are already used,
							// hence <=. A node with 2 doors and 2 attached branches conflicts with
							// both. A node with no side doors at all can never take a branch.
							if (max_con_point <= con_sidedoor_capsules.Count)
							{
								if (max_con_point == 0)
								{
									is_a_applicable_option = false;
								}
								else
								{
									if (conflicts == null)
									{
										conflicts = con_sidedoor_capsules;
									}
									else
									{
										conflicts.AddRange(con_sidedoor_capsules);
									}
								}
							}
						}
						if (is_a_applicable_option)
						{
							if (options == null)
							{
								options = ListPoolComponent.sSingleton.AcquireList<TileContainerCapsuleOption>();
							}
							options.Add(new TileContainerCapsuleOption(branch_index, node_index, placement_option.pIsAdditive, conflicts));
						}
					}
				}
			}
			return options;
		}

		/// <summary>
		/// Collects the first room of every branch attached at this exact branch and location pair.
		/// A new list is built on each call, so callers may keep or extend it, as GetOptions does.
		/// </summary>
		private static List<TileContainerGeneratorCapsule> GetTileContainerCurrentConnectedSideDoors(List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches, int branch_index, int location)
		{
			List<TileContainerGeneratorCapsule> path = GetPath(branch_index, main_path, branches);
			List<TileContainerGeneratorCapsule> observed_nodes = new List<TileContainerGeneratorCapsule>();
			for (int i = 0; i < branches.Count; i++)
			{
				BranchStructure branch = branches[i];
				if (branch.pSourceBranchIndex == branch_index && branch.pConnectionLocation == location)
				{
					observed_nodes.Add(branch.pPathRooms[0]);
				}
			}
			return observed_nodes;
		}

		private static void SetTileContainerGeneratorAsset(int branch_index, int location, TileContainerGeneratorCapsule tile_container_generator_capsule, List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches)
		{
			List<TileContainerGeneratorCapsule> path = GetPath(branch_index, main_path, branches);
			path[location] = tile_container_generator_capsule;
		}

		private static List<TileContainerGeneratorCapsule> GetPath(int branch_index, List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches)
		{
			List<TileContainerGeneratorCapsule> path = (branch_index == -1) ? main_path : branches[branch_index].pPathRooms;
			return path;
		}

		/// <summary>
		/// Picks uniformly among non-conflicting options in two passes: count them, draw k, and
		/// return the k-th. For example, for [conflicting, free, free], Random.Range(0, 2) yields 0
		/// or 1, which selects the second or third option.
		/// </summary>
		private static TileContainerCapsuleOption GetRandomApplicableOption(List<TileContainerCapsuleOption> options)
		{
			int applicable_option_count = 0;
			for (int i = 0; i < options.Count; i++)
			{
				if (options[i].pIsConflicting == false)
				{
					applicable_option_count++;
				}
			}
			if (applicable_option_count == 0)
			{
				return null;
			}
			int random = UnityEngine.Random.Range(0, applicable_option_count);
			int index = 0;
			for (int i = 0; i < options.Count; i++)
			{
				if (options[i].pIsConflicting == false)
				{
					if (random == index)
					{
						return options[i];
					}
					index++;
				}
			}
			return null;
		}

		/// <summary>
		/// Mirrors CreateFinalData's ordering: main path IDs first, then each branch's rooms in
		/// branch order. For example, with a main path of 5 and branch 0 of 3 rooms, location 2 of
		/// branch 1 maps to 5 + 3 + 2 = 10.
		/// </summary>
		private static int CalculateTileContainerID(List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches, int branch_id, int location)
		{
			if (branch_id == -1)
			{
				return location;
			}
			int tile_container_id = main_path.Count;
			for (int i = 0; i <= branch_id; i++)
			{
				if (i == branch_id)
				{
					tile_container_id += location;
					break;
				}
				else
				{
					tile_container_id += branches[i].pPathRooms.Count;
				}
			}
			return tile_container_id;
		}

		private void CreateFinalData(List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches, List<RoomGeneratorAsset> tile_container_generators)
		{
			pTileContainersSourceID = new List<int>();
			pTileContainersGeneratorCapsules = new List<TileContainerGeneratorCapsule>();
			pTileContainersBranchIndex = new List<int>();
			pTileContainersLocationInBranch = new List<int>();
			pTileContainersPathTypeEnum = new List<PathTypeEnum>();
			pTileContainersConnectedSideDoors = new List<int>();
			pTileContainersHaveEntranceDoor = new List<bool>();
			pTileContainersHaveExitDoor = new List<bool>();

			tile_containers_data_collection_ = new List<TileContainerDataCollection>();

			//	add main path tile containers
			for (int i = 0; i < main_path.Count; i++)
			{
				// Passing i - 1 chains each main path room to its predecessor, and gives the first
				// room source -1.
				AddTileContainer(main_path, branches, tile_container_generators, i - 1, main_path[i], -1, i);
			}

			//	add branch tile containers
			for (int i = 0; i < branches.Count; i++)
			{
				BranchStructure branch = branches[i];
				for (int i1 = 0; i1 < branch.pPathRooms.Count; i1++)
				{
					int source_id = -1;
					if (i1 == 0)
					{
						source_id = CalculateTileContainerID(main_path, branches, branch.pSourceBranchIndex, branch.pConnectionLocation);
					}
					else
					{
						// The room added just before this one is the previous node of the same
						// branch.
						source_id = pTileContainersCount - 1;
					}
					AddTileContainer(main_path, branches, tile_container_generators, source_id, branch.pPathRooms[i1], i, i1);
				}
			}
		}

		//	next not created tile container array
		private List<int> GetNextNotCreatedTileContainers(List<bool> tile_containers_is_created)
		{
			// Returns rooms not yet created whose source is -1 or already created, in ascending ID
			// order.
			List<int> tile_containers_id = new List<int>();
			for (int i = 0; i < pTileContainersSourceID.Count; i++)
			{
				int source_id = pTileContainersSourceID[i];
				bool is_feasible = (source_id == -1 ? true : tile_containers_is_created[source_id]);
				int id = i;
				bool is_created = tile_containers_is_created[id];
				if (is_feasible && is_created == false)
				{
					tile_containers_id.Add(id);
				}
			}
			return tile_containers_id;
		}

		/// <summary>
		/// Builds one restrictions factor per candidate ID, keeping the candidates' order, so the
		/// caller can map an index back to its ID.
		/// </summary>
		private static List<float> CreateRestrictionsArray(LevelDesignParameters level_design_parameters, List<int> tile_containers_id, MatrixStructure structure, List<RoomGeneratorAsset> tile_container_generators)
		{
			List<float> restriction_increase_array = new List<float>(tile_containers_id.Count);
			for (int i = 0; i < tile_containers_id.Count; i++)
			{
				int id = tile_containers_id[i];
				TileContainerGeneratorCapsule tile_container_generator_capsule = structure.GetTileContainerGeneratorCapsule(id);
				RoomGeneratorAsset generator_asset = Architect.GetTileContainerGenerator(tile_container_generators, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID);
				float restrictions = generator_asset.GetStructureGenerator().CalculateRestrictionsFactor(level_design_parameters.pFloorData.pPlace);
				restriction_increase_array.Add(restrictions);
			}
			return restriction_increase_array;
		}

		/// <summary>
		/// Moves every capsule using the source generator to the target. Each keeps its dynamic
		/// GUID or gets a new random one. Returns the resulting dynamic GUIDs, or null when no
		/// capsule matched.
		/// </summary>
		public List<string> ReplaceTileContainers(RoomGeneratorAsset source, RoomGeneratorAsset target, bool new_design_parameter_guid)
		{
			List<string> guids = null;
			for (int i = 0; i < pTileContainersGeneratorCapsules.Count; i++)
			{
				if (pTileContainersGeneratorCapsules[i].pTileContainerGeneratorAssetGUID == source.pGUID)
				{
					string dynamic_guid;
					if (new_design_parameter_guid)
					{
						dynamic_guid = System.Guid.NewGuid().ToString();
					}
					else
					{
						dynamic_guid = pTileContainersGeneratorCapsules[i].pDynamicGUID;
					}
					pTileContainersGeneratorCapsules[i].pTileContainerGeneratorAssetGUID = target.pGUID;
					pTileContainersGeneratorCapsules[i].pDynamicGUID = dynamic_guid;
					if (guids == null)
					{
						guids = new List<string>();
					}
					guids.Add(dynamic_guid);
				}
			}
			return guids;
		}

		/// <summary>
		/// Appends one entry to every parallel list, keeping them the same length so each index is
		/// one tile container ID.
		/// </summary>
		public void AddTileContainer(List<TileContainerGeneratorCapsule> main_path, List<BranchStructure> branches, List<RoomGeneratorAsset> tile_container_generators, int tile_container_source_id, TileContainerGeneratorCapsule tile_container_generator_capsule, int branch_index, int location_in_branch)
		{
			pTileContainersGeneratorCapsules.Add(tile_container_generator_capsule);
			pTileContainersSourceID.Add(tile_container_source_id);
			pTileContainersBranchIndex.Add(branch_index);
			pTileContainersLocationInBranch.Add(location_in_branch);
			pTileContainersPathTypeEnum.Add((location_in_branch == 0 && branch_index != -1 ? PathTypeEnum.SidePath : PathTypeEnum.MainPath));
			pTileContainersConnectedSideDoors.Add(GetTileContainerCurrentConnectedSideDoors(main_path, branches, branch_index, location_in_branch).Count);
			// Every room except the first main path room has an entrance. Only main path rooms
			// before the last have an exit. For example, in a main path of 4, room 0 has an exit
			// only, room 3 has an entrance only, and every branch room has an entrance only.
			pTileContainersHaveEntranceDoor.Add((branch_index == -1 && location_in_branch > 0) || branch_index >= 0);
			pTileContainersHaveExitDoor.Add(branch_index == -1 && location_in_branch < main_path.Count - 1);
			tile_containers_data_collection_.Add(Architect.GetTileContainerGenerator(tile_container_generators, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID).GenerateTileContainerDataCollection());
		}

		public TileContainerGeneratorCapsule GetTileContainerGeneratorCapsule(int tile_container_id)
		{
			return pTileContainersGeneratorCapsules[tile_container_id];
		}

		public void GetTileContainerAddress(int tile_container_id, out int branch_index, out int location_in_branch)
		{
			branch_index = pTileContainersBranchIndex[tile_container_id];
			location_in_branch = pTileContainersLocationInBranch[tile_container_id];
		}

		public int GetTileContainerSourceID(int tile_container_id, out PathTypeEnum tile_container_path_type_enum)
		{
			tile_container_path_type_enum = pTileContainersPathTypeEnum[tile_container_id];
			return pTileContainersSourceID[tile_container_id];
		}

		public int GetTileContainerSourceID(int tile_container_id)
		{
			return pTileContainersSourceID[tile_container_id];
		}

		public int GetConnectedSideDoors(int tile_container_id)
		{
			return pTileContainersConnectedSideDoors[tile_container_id];
		}

		/// <summary>
		/// Greedy ordering that guarantees each room appears after its source. At each step it
		/// takes, among the ready rooms, the one with the highest restrictions factor; the strict
		/// &gt; keeps the earliest on ties. For example, ready rooms [7, 2] with factors [0.5, 0.9]
		/// choose room 2. A single candidate keeps id 0.
		/// </summary>
		public int[] GetTileContainerCreationPlan(LevelDesignParameters level_design_parameters, List<RoomGeneratorAsset> tile_container_generators)
		{
			int[] tile_containers_creation_plan = new int[pTileContainersCount];
			List<bool> tile_containers_is_created = new List<bool>();
			for (int i = 0; i < pTileContainersCount; i++)
			{
				tile_containers_is_created.Add(false);
			}
			//	tile_container_creation_plan
			for (int k = 0; k < tile_containers_creation_plan.Length; k++)
			{
				List<int> next_options = GetNextNotCreatedTileContainers(tile_containers_is_created);
				int id = 0;
				if (next_options.Count == 0)
				{
					id = -1;
				}
				else if (next_options.Count > 1)
				{
					List<float> restiction_array = CreateRestrictionsArray(level_design_parameters, next_options, this, tile_container_generators);
					for (int i = 1; i < restiction_array.Count; i++)
					{
						if (restiction_array[i] > restiction_array[id])
						{
							id = i;
						}
					}
				}
				int selected_id = next_options[id];
				tile_containers_is_created[selected_id] = true;
				tile_containers_creation_plan[k] = selected_id;
			}
			return tile_containers_creation_plan;
		}

		public PathTypeEnum GetTileContainerPathType(int tile_container_id)
		{
			return pTileContainersPathTypeEnum[tile_container_id];
		}

		public TileContainerDataCollection GetTileContainerDataCollection(int tile_container_id)
		{
			return tile_containers_data_collection_[tile_container_id];
		}

		public int TileContainerDynamicGUIDToTileContainerID(string dynamic_guid)
		{
			// FindIndex returns -1 when no capsule carries the dynamic GUID.
			return pTileContainersGeneratorCapsules.FindIndex((TileContainerGeneratorCapsule capsule) =>
			{
				return capsule.pDynamicGUID == dynamic_guid;
			});
		}

		public int TileContainerGeneratorAssetToTileContainerID(RoomGeneratorAsset tile_container_generator_asset)
		{
			// Returns the first room built from that asset, or -1 if none is.
			return pTileContainersGeneratorCapsules.FindIndex((TileContainerGeneratorCapsule capsule) =>
			{
				return capsule.pTileContainerGeneratorAssetGUID == tile_container_generator_asset.pGUID;
			});
		}

		/// <summary>
		/// Because first rooms of branches are typed SidePath, the only MainPath room sourced from
		/// a given room is the next room along the same path. Returns -1 at the end of a path.
		/// </summary>
		public int GetNextMainPathTileContainerID(int source_tile_container_id)
		{
			for (int i = 0; i < pTileContainersGeneratorCapsules.Count; i++)
			{
				if(i != source_tile_container_id)
				{
					PathTypeEnum path_type;
					int source_id = GetTileContainerSourceID(i, out path_type);
					if (path_type == PathTypeEnum.MainPath && source_id == source_tile_container_id)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// For -1 this matches the first main path room, whose source is -1. For a branch it
		/// matches its SidePath first room. Returns -1 once the index names no branch.
		/// </summary>
		public int GetBranchStartTileContainerID(int branch_index)
		{
			for (int i = 0; i < pTileContainersGeneratorCapsules.Count; i++)
			{
				int branch_id = pTileContainersBranchIndex[i];
				if (branch_id == branch_index)
				{
					PathTypeEnum path_type;
					int source_id = GetTileContainerSourceID(i, out path_type);
					if (path_type == PathTypeEnum.SidePath || source_id == -1)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Lists every room's generator name in ID order, separated by " | " and colored lime.
		/// </summary>
		public string GetRoomTypesCountLog(List<RoomGeneratorAsset> tile_container_generators)
		{
			System.Text.StringBuilder tile_container_type_log = new System.Text.StringBuilder();
			tile_container_type_log.Append("Room types => ");
			bool append_separator = true;
			for (int i = 0; i < pTileContainersGeneratorCapsules.Count; i++)
			{
				if (append_separator)
				{
					append_separator = false;
				}
				else
				{
					tile_container_type_log.Append(" | ");
				}
				TileContainerGeneratorCapsule tile_container_generator_capsule = pTileContainersGeneratorCapsules[i];
				RoomGeneratorAsset generator_asset = Architect.GetTileContainerGenerator(tile_container_generators, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID);
				StringUtility.AppendWithColor(tile_container_type_log, generator_asset.pTileContainerGeneratorName, "lime");
			}
			return tile_container_type_log.ToString();
		}

		/// <summary>
		/// Prints the main path, then branch 0, 1 and so on until GetBranchStartTileContainerID
		/// returns -1, following GetNextMainPathTileContainerID along each path.
		/// current_pDynamicGUID holds a tile container ID. Paths are printed in ID order, so the
		/// running counter matches the printed room's ID, and at a branch start it yields that
		/// branch's source room.
		/// </summary>
		public string GetRoomStructureLog(List<RoomGeneratorAsset> tile_container_generators)
		{
			System.Text.StringBuilder tile_container_type_log = new System.Text.StringBuilder();
			int current_todo_tile_container_generator_id = 0;
			int current_branch_index = -1;
			while (true)
			{
				int start_node_for_branch_brid = GetBranchStartTileContainerID(current_branch_index);
				if (start_node_for_branch_brid == -1)
				{
					break;
				}
				int current_pDynamicGUID = start_node_for_branch_brid;
				do
				{
					RoomGeneratorAsset generator_asset = Architect.GetTileContainerGenerator(tile_container_generators, pTileContainersGeneratorCapsules[current_pDynamicGUID].pTileContainerGeneratorAssetGUID);
					if (current_pDynamicGUID != start_node_for_branch_brid)
					{
						tile_container_type_log.Append("-> ");
					}
					else
					{
						StringUtility.AppendWithColor(tile_container_type_log, (current_branch_index == -1 ? "Main : " : "Branch" + current_branch_index + " (STC=" + GetTileContainerSourceID(current_todo_tile_container_generator_id) + ") : "), "orange");
					}
					tile_container_type_log.Append("[ ");
					tile_container_type_log.Append(generator_asset.pTileContainerGeneratorName);
					tile_container_type_log.Append(" |");
					tile_container_type_log.Append(current_todo_tile_container_generator_id++);
					tile_container_type_log.Append("]");
				} while ((current_pDynamicGUID = GetNextMainPathTileContainerID(current_pDynamicGUID)) != -1);
				tile_container_type_log.AppendLine();
				current_branch_index++;
			}
			return tile_container_type_log.ToString();
		}
	}
}
