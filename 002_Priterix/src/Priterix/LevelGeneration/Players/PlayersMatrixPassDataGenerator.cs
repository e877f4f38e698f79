/*
 * Builds the player start positions for a generated level and wraps them in a
 * PlayersMatrixPassData. In tag mode it finds the start room through Matrix, using the tag asset
 * held by CargoComponent, and reads positions from tiles carrying the player spawning tag. In
 * transform mode it reads them from transforms assigned in the inspector. Either way it takes one
 * position per entry in the game manager's player description list, and returns null after logging
 * a warning when the room or enough spawn points are missing.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Player;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Players
{
    public class PlayersMatrixPassDataGenerator : MatrixPassDataGeneratorBase
    {
        /// <summary>
        /// Chooses, in GenerateData, where the start positions are read from.
        /// </summary>
        public enum Mode
        {
            PlayerSpawningTag = 0,
            Transform = 1
        }

        [SerializeField]
        private Mode mode_ = Mode.PlayerSpawningTag;

        [SerializeField]
        private TagPointAsset player_spawning_tag_;

        [SerializeField]
        private Transform[] spawn_points_transform_;

        /// <summary>
        /// Returns null, so this generator names no other pass data types as required.
        /// </summary>
        public override List<System.Type> GetRequiredTypes()
        {
            return null;
        }

        public override MatrixPassDataBase GenerateData(TileContainersProxyCollection tile_containers_proxy_collection, MatrixPassDataCollection data_collection)
        {
            // The player count drives both branches below: each mode needs at least this many
            // spawn points and uses exactly this many.
            List<PlayerDescription> players_description = GameManagerComponent.sSingleton.pPlayersDescription;

            List<Vector2> player_start_position = null;

            if (mode_ == Mode.PlayerSpawningTag)
            {
                RoomComponent start_room = Matrix.sSinglton.FindTileContainerByTag(CargoComponent.sSingleton.pPlayersTileContainerTagAsset);
                if (start_room == null)
                {
                    System.Text.StringBuilder str = new System.Text.StringBuilder();
                    str.Append("Generating player positions failed because there is no start room in matrix");
                    Debug.LogWarning(str.ToString());
                    return null;
                }


                // Collects each tile of the start room whose spawning tags include the configured
                // tag, in the order FindTiles returns them; only the first ones are used.
                List<Tile> player_tags_tiles = start_room.FindTiles(delegate (Tile tile)
                {
                    return tile.pSpawningTags.Contains(player_spawning_tag_);
                });


                // With two players and three tagged tiles the check passes and the first two tiles
                // are used; with one tagged tile a warning is logged and null is returned.
                if (player_tags_tiles == null || player_tags_tiles.Count < players_description.Count)
                {
                    System.Text.StringBuilder str = new System.Text.StringBuilder();
                    str.Append("Generating player positions failed because there were no spawning tag on ");
                    str.Append(Matrix.sSinglton.pRooms[0].name);

                    Debug.LogWarning(str.ToString());
                    return null;
                }

                player_start_position = new List<Vector2>();
                for (int i = 0; i < players_description.Count; i++)
                {
                    // The tile's Vector3 position converts to Vector2 here, dropping z.
                    player_start_position.Add(player_tags_tiles[i].transform.position);
                }
            }
            else
            {
                // Transforms beyond the player count are ignored; fewer transforms than players
                // aborts with null.
                if (spawn_points_transform_.Length < players_description.Count)
                {
                    Debug.LogWarning("Generating player positions failed because spawn point transform count is lower than players count");
                    return null;
                }
                player_start_position = new List<Vector2>();
                for (int i = 0; i < players_description.Count; i++)
                {
                    player_start_position.Add(spawn_points_transform_[i].position);
                }
            }


            if (player_start_position != null)
            {
                PlayersMatrixPassData generated_data = new PlayersMatrixPassData(player_start_position);
                return generated_data;
            }
            else
            {
                return null;
            }
        }
    }
}
