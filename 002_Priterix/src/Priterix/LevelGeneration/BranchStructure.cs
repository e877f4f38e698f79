/*
 * Describes one branch of a level layout: the branch it starts from, where it connects, and the
 * ordered room generators along it. One constructor takes a ready room list; the other fills
 * length rooms with the same default generator and marks the branch as default.
 */
using System.Collections.Generic;

namespace Priterix.LevelGeneration
{
	public class BranchStructure
	{
		public BranchStructure(int source_branch_index, int connection_location, List<TileContainerGeneratorCapsule> path_rooms)
		{
            pSourceBranchIndex = source_branch_index;
            pConnectionLocation = connection_location;
            pPathRooms = path_rooms;

            pIsDefaultBranch = false;
		}

        public BranchStructure(int source_branch_index, int connection_location, int length, RoomGeneratorAsset default_tile_container_generator_asset, string owner_text)
        {
            pSourceBranchIndex = source_branch_index;
            pConnectionLocation = connection_location;
            // A length of 0 gives an empty branch; a negative length makes the List capacity
            // constructor throw.
            pPathRooms = new List<TileContainerGeneratorCapsule>(length);

            for (int i = 0; i < length; i++)
            {
                pPathRooms.Add(new TileContainerGeneratorCapsule(default_tile_container_generator_asset, string.Empty, owner_text));
            }
            
            pIsDefaultBranch = true;
        }

        public int pSourceBranchIndex { get; private set; }
		public int pConnectionLocation { get; private set; }
        public List<TileContainerGeneratorCapsule> pPathRooms { get; private set; }
        public bool pIsDefaultBranch { get; private set; }
    }
}
