/*
 * Builds the visual and collision dressing of a generated tile map: ground, full, half and
 * diagonal walls, side walls and edges, roofs, splats, props, roof objects, ambient light, fog and
 * a footstep particle manager. InitializeEnvironment must run first, because it creates the
 * diagonal-wall lists and the part counter that every later step writes to. InitializeTile
 * classifies one tile by its wall physics and its neighbors, then attaches visuals and colliders
 * to that tile's component. It also records each diagonal wall it creates, together with the
 * wall's transform. FinalizeEnvironment then runs whole-map passes that merge wall tiles into
 * straight and diagonal spans and scatter splats along them, using the recorded diagonal
 * transforms. It finally logs how many parts of each kind were made and clears the diagonal lists.
 */
using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Utilities;
using Random = UnityEngine.Random;
using Priterix.LevelGeneration.Fog;
using Priterix.MaterialsAndShaders;

namespace Priterix.LevelGeneration.Environment
{
    public partial class WindEnvironment : EnvironmentBase
    {
        private const bool kUseDiscoveryTexture = false;

        /// <summary>
        /// Keys into parts_count_, which LogPartsCount prints as the label of each tally line;
        /// kFrontWall and kBackWall also name debug line objects in ShowWallsWithLines.
        /// </summary>
        private const string kGround = "Ground";
        private const string kFrontWall = "Front wall";
        private const string kBackWall = "Back wall";
        private const string kHalfFrontWall = "Half front wall";
        private const string kHalfBackWall = "Half back wall";

        /// <summary>
        /// Collider tallies, counted apart from the visuals they are attached to, so the log shows
        /// how many collider prefab instances were acquired.
        /// </summary>
        private const string kDiagonalFrontWallCollider = "Diagonal front wall collider";
        private const string kDiagonalBackWallCollider = "Diagonal back wall collider";
        private const string kHalfFrontWallCollider = "Half front wall collider";
        private const string kHalfBackWallCollider = "Half back wall collider";
        private const string kSideEdgeCollider = "Side edge collider";
        private const string kSideWallWithEdgeCollider = "Side wall with edge collider";
        private const string kSideWallWithoutEdgeCollider = "Side wall without edge collider";
        private const string kBackWallCollider = "Back wall collider";

        /// <summary>
        /// Side walls and side edges are each tallied once per visual, whichever sprite list
        /// supplied it.
        /// </summary>
        private const string kSideWall = "Side wall";
        private const string kSideEdge = "Side edge";

        /// <summary>
        /// One tally per roof splat sprite object, split by the kind of wall line that produced it.
        /// </summary>
        private const string kFrontWallRoofSplat = "Front wall roof splat";
        private const string kBackWallRoofSplat = "Back wall roof splat";
        private const string kRightSideWallRoofSplat = "Right side wall roof splat";
        private const string kLeftSideWallRoofSplat = "Left side wall roof splat";
        private const string kDiagonalFrontWallRoofSplat = "Diagonal front wall roof splat";
        private const string kDiagonalBackWallRoofSplat = "Diagonal back wall roof splat";

        /// <summary>
        /// Wall splats are counted one at a time. Ground splats, ground props and roof objects are
        /// added in bulk from the counts that the EnvironmentUtility helpers return.
        /// </summary>
        private const string kFrontWallSplat = "Front wall spalt";
        private const string kDiagonalWallSplat = "Diagonal wall splat";
        private const string kGroundSplat = "Ground splat";
        private const string kGroundProp = "Ground prop";
        private const string kRoofObjects = "Roof object";

        /// <summary>
        /// Bit flags, so CheckDiagonalWall can OR several kinds into one target mask and test a
        /// tile with a bitwise AND. GetObstacleTileType itself returns exactly one value.
        /// </summary>
        [Flags]
        private enum ObstacleTileType
        {
            /// <summary>
            /// Zero, so a mask made of NotObstacle alone never matches: (tile &amp; NotObstacle) is
            /// always 0, which turns a "must not match" check into an automatic pass.
            /// </summary>
            NotObstacle = 0x00,
            FrontWall = 0x01,
            BackWall = 0x02,
            Roof = 0x04,
        }

        /// <summary>
        /// Count of created parts per part name, filled by IncreasePartsCount and printed once by
        /// LogPartsCount; InitializeEnvironment replaces it with an empty one.
        /// </summary>
        private Dictionary<string, int> parts_count_;

        /// <summary>
        /// Diagonal walls built during the tile pass. Each is keyed by a Vector4 (x0, y0, x1, y1)
        /// of tile locations from CreateDiagonalWallInfo, smaller x first, and paired with the
        /// transform its sprite was attached to. CheckDiagonalWall uses the lists so both endpoint
        /// tiles don't build the same wall. DetectSideWalls asks whether a diagonal starts or ends
        /// at a tile, and HandleDiagonalWallSplats parents splats to the stored transforms.
        /// </summary>
        private List<Pair<Vector4, Transform>> created_diagonal_front_walls_;
        private List<Pair<Vector4, Transform>> created_diagonal_back_walls_;

        /// <summary>
        /// Index state passed by ref to RandomUtility.GetRandomItem. Each sprite list has its own
        /// field, starting at -1, so picking from one list leaves the state of the others
        /// unchanged.
        /// </summary>
        private int last_selected_front_wall_index_ = -1;
        private int last_selected_half_front_wall_index_ = -1;
        private int last_selected_diagonal_front_wall_index_ = -1;

        private int last_selected_side_wall_with_edge_index_ = -1;
        private int last_selected_side_wall_without_edge_index_ = -1;
        private int last_selected_side_edge_index_ = -1;

        private int last_selected_back_wall_index_ = -1;
        private int last_selected_half_back_wall_index_ = -1;
        private int last_selected_diagonal_back_wall_index_ = -1;

        [SerializeField]
        private List<Sprite> ground_sprites_;

        [SerializeField]
        private List<Sprite> roof_sprites_;
        /// <summary>
        /// Horizontal and vertical margins handed to Architect.CheckBeingAroundTile when
        /// HandleRoofs decides which Roof or Nothing tiles get a roof sprite.
        /// </summary>
        [SerializeField]
        private int roofs_margin_x_size_;
        [SerializeField]
        private int roofs_margin_y_size_;

        [SerializeField]
        private List<Sprite> front_wall_sprites_;
        [SerializeField]
        private List<Sprite> half_front_wall_sprites_;
        [SerializeField]
        private List<Sprite> diagonal_front_wall_sprites_;
        /// <summary>
        /// Each full, half and diagonal front wall gets a random vertical offset from this range.
        /// Its lower bound also sets the fixed vertical offset of front wall splats in
        /// AddFrontWallSplatVisual.
        /// </summary>
        [SerializeField]
        private RangeValue front_wall_y_random_range_;
        [SerializeField]
        private Sprite front_wall_shadow_sprite_;
        [SerializeField]
        private Sprite diagonal_front_wall_shadow_sprite_;
        [SerializeField]
        private Sprite half_front_wall_shadow_sprite_;

        [SerializeField]
        private List<Sprite> side_wall_with_edge_sprites_;
        [SerializeField]
        private List<Sprite> side_wall_without_edge_sprites_;
        [SerializeField]
        private List<Sprite> side_edge_sprites_;

        [SerializeField]
        private List<Sprite> back_wall_sprites_;
        [SerializeField]
        private List<Sprite> half_back_wall_sprites_;
        [SerializeField]
        private List<Sprite> diagonal_back_wall_sprites_;
        /// <summary>
        /// Random vertical offset for full, half and diagonal back wall visuals.
        /// </summary>
        [SerializeField]
        private RangeValue back_wall_y_random_range_;
        [SerializeField]
        private Sprite back_wall_shadow_sprite_;

        /// <summary>
        /// Collider prefabs, instantiated with AcquireInstance and parented under the matching
        /// visual transform so they follow it; back_wall_collider_ is used only for full back
        /// walls.
        /// </summary>
        [SerializeField]
        private PrefabHandle diagonal_front_wall_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle diagonal_back_wall_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle half_back_wall_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle half_front_wall_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle side_edge_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle side_wall_with_edge_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle side_wall_without_edge_collider_prefab_handle_;
        [SerializeField]
        private PrefabHandle back_wall_collider_;

        /// <summary>
        /// When set, HandleWallSplats draws every detected wall span as a colored line under a
        /// "Debug lines" object.
        /// </summary>
        [SerializeField]
        private bool show_wall_detection_walls_;

        /// <summary>
        /// Weighted sprite choices for front wall splats, picked through
        /// RandomUtility.GetRandomItemWithChance.
        /// </summary>
        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<SpriteProbabilityPair> front_wall_splat_sprites_;
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<PrefabHandleProbabilityPair> diagonal_front_wall_splats_;
        /// <summary>
        /// Wall length in tiles per splat: a straight front wall gets floor(length / value) splats
        /// and a diagonal one ceil(length / value). With length 7 and value 3, a straight wall gets
        /// 2 and a diagonal one 3.
        /// </summary>
        [SerializeField]
        private float wall_per_splat_count_;
        /// <summary>
        /// Range and minimum free tile count, forwarded unchanged to
        /// EnvironmentUtility.HandleSplatsInTileContainers for ground splats.
        /// </summary>
        [SerializeField]
        private int ground_splat_range_;
        [SerializeField]
        private int min_not_ground_splated_tiles_count_;
        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<PrefabHandleProbabilityPair> ground_splats_;

        /// <summary>
        /// Lazily created parent for all wall roof splats. HandleWallSplats sets it to null before
        /// and after its run, so each run gets its own "Wall Roofs" object, and none is made when
        /// no splat is placed.
        /// </summary>
        private Transform wall_roof_splats_parent_transform_;

        /// <summary>
        /// One parameter set per kind of wall line; Distribution and the Add...RoofSplatVisual
        /// methods turn the sizes and ranges into positions.
        /// </summary>
        [SerializeField]
        private WallRoofSplatParameters front_wall_roof_splat_parameters_;
        [SerializeField]
        private WallRoofSplatParameters back_wall_roof_splat_parameters_;
        [SerializeField]
        private WallRoofSplatParameters right_side_wall_roof_splat_parameters_;
        [SerializeField]
        private WallRoofSplatParameters left_side_wall_roof_splat_parameters_;
        [SerializeField]
        private WallRoofSplatParameters diagonal_front_wall_roof_splat_parameters_;
        [SerializeField]
        private WallRoofSplatParameters diagonal_back_wall_roof_splat_parameters_;

        /// <summary>
        /// Same pair of settings as for ground splats, forwarded to the same EnvironmentUtility
        /// helper with ground_props_ as the choices.
        /// </summary>
        [SerializeField]
        private int ground_prop_range_;
        [SerializeField]
        private int min_not_ground_proped_tiles_count_;
        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<PrefabHandleProbabilityPair> ground_props_;

        [SerializeField]
        private Color ambient_light_color_;

        [SerializeField]
        private float ambient_light_intensity_;
        /// <summary>
        /// HandleFog adds both layers, the down one first; pDownFog and pTopFog expose them
        /// read-only.
        /// </summary>
        [SerializeField]
        private FogParameters down_fog_;
        [SerializeField]
        private FogParameters top_fog_;

        /// <summary>
        /// Optional: HandlePlayerFootStepParticleManager does nothing when this handle is null.
        /// </summary>
        [SerializeField]
        private PrefabHandle player_foot_step_manager_prefab_;

        /// <summary>
        /// Spawned only on the tile locations that HandleRoofs gave a roof sprite; the minimum
        /// count is forwarded to EnvironmentUtility.SpawnPrefabsInTiles.
        /// </summary>
        [SerializeField]
        private List<PrefabHandleAreaPropbability> roof_objects_prefabs_;
        [SerializeField]
        private int roof_objects_min_not_used_tiles_count_;

        public Priterix.LevelGeneration.Fog.FogParameters pDownFog { get { return down_fog_; } }
        public Priterix.LevelGeneration.Fog.FogParameters pTopFog { get { return top_fog_; } }

        /// <summary>
        /// Adds count to the tally for part_name, creating the tally on first use. A count of 0
        /// still creates the key, so a bulk counter such as ground splats appears in the log as "=
        /// 0" when nothing was placed.
        /// </summary>
        private void IncreasePartsCount(string part_name, int count)
        {
            if (parts_count_.ContainsKey(part_name))
            {
                parts_count_[part_name] += count;
            }
            else
            {
                parts_count_.Add(part_name, count);
            }
        }

        /// <summary>
        /// Shorthand for counting a single created part.
        /// </summary>
        private void IncreasePartsCount(string part_name)
        {
            IncreasePartsCount(part_name, 1);
        }

        /// <summary>
        /// Writes one Debug.Log entry with a line per part name, in dictionary enumeration order.
        /// It is called once, after every FinalizeEnvironment pass has counted its parts.
        /// </summary>
        private void LogPartsCount()
        {
            var builder = new StringBuilder();
            builder.Append("Wind environment sprites:");
            foreach (var pair in parts_count_)
            {
                builder.Append("\n");
                builder.Append(pair.Key); builder.Append(" = "); builder.Append(pair.Value);
            }
            Debug.Log(builder.ToString());
        }

        /// <summary>
        /// Appends to the front or back list without a duplicate check; CheckDiagonalWall looks the
        /// key up first. The key must already be normalized by CreateDiagonalWallInfo, or later
        /// lookups won't match it.
        /// </summary>
        private void AddDiagonalWallToDictionary(Vector4 diagonal_wall_info, bool is_front, Transform visual_transform)
        {
            var target_list = is_front ? created_diagonal_front_walls_ : created_diagonal_back_walls_;
            target_list.Add(new Pair<Vector4, Transform>(diagonal_wall_info, visual_transform));
        }

        /// <summary>
        /// Normalizes the endpoints first, so the two tiles may be given in either order.
        /// </summary>
        private void AddDiagonalWallToDictionary(float point1_x, float point1_y, float point2_x, float point2_y, bool is_front, Transform visual_transform)
        {
            var diagonal_wall_info = CreateDiagonalWallInfo(point1_x, point1_y, point2_x, point2_y);
            AddDiagonalWallToDictionary(diagonal_wall_info, is_front, visual_transform);
        }

        /// <summary>
        /// Normalizes the endpoints the same way as when the wall was recorded, then searches only
        /// the front or the back list, as asked.
        /// </summary>
        private Transform FindCreatedDiagonalWall(float point1_x, float point1_y, float point2_x, float point2_y, bool is_front, bool log_warning)
        {
            var diagonal_wall_info = CreateDiagonalWallInfo(point1_x, point1_y, point2_x, point2_y);
            return FindCreatedDiagonalWall(diagonal_wall_info, is_front, log_warning);
        }

        /// <summary>
        /// Returns the transform of the first entry whose key equals diagonal_wall_info, or null
        /// when none matches. CheckDiagonalWall probes before creating a wall and passes
        /// log_warning false; splat placement passes true because it expects the wall to exist.
        /// </summary>
        private Transform FindCreatedDiagonalWall(Vector4 diagonal_wall_info, bool is_front, bool log_warning)
        {
            var target_list = is_front ? created_diagonal_front_walls_ : created_diagonal_back_walls_;
            var result = target_list.Find(pair => { return pair.pPair1 == diagonal_wall_info; });
            if (result != null)
            {
                return result.pPair2;
            }

            if (log_warning)
            {
                Debug.LogWarning("Diagonal wall not found. is_front=" + is_front + " Points=" + diagonal_wall_info.x + ", " + diagonal_wall_info.y+" -> "+ diagonal_wall_info.z + ", " + diagonal_wall_info.w);
            }

            return null;
        }

        /// <summary>
        /// Keys store the smaller-x endpoint first, so "from" means this tile is the left end of
        /// some recorded diagonal, which leaves it toward +x.
        /// </summary>
        private bool DiagonalWallExistsFrom(float point1_x, float point1_y, bool is_front)
        {
            var target_list = is_front ? created_diagonal_front_walls_ : created_diagonal_back_walls_;
            return target_list.Exists(pair => { return pair.pPair1.x == point1_x && pair.pPair1.y == point1_y; });
        }

        /// <summary>
        /// True when either the front or the back list has a diagonal whose left end is this tile.
        /// </summary>
        private bool DiagonalWallExistsFrom(float point1_x, float point1_y)
        {
            return DiagonalWallExistsFrom(point1_x, point1_y, true) || DiagonalWallExistsFrom(point1_x, point1_y, false);
        }

        /// <summary>
        /// Matches the right (larger-x) endpoint, so a diagonal reaches this tile from the -x side.
        /// </summary>
        private bool DiagonalWallExistsTo(float point2_x, float point2_y, bool is_front)
        {
            var target_list = is_front ? created_diagonal_front_walls_ : created_diagonal_back_walls_;
            return target_list.Exists(pair => { return pair.pPair1.z == point2_x && pair.pPair1.w == point2_y; });
        }

        /// <summary>
        /// Checks both lists, for DetectSideWalls facing -x.
        /// </summary>
        private bool DiagonalWallExistsTo(float point2_x, float point2_y)
        {
            return DiagonalWallExistsTo(point2_x, point2_y, true) || DiagonalWallExistsTo(point2_x, point2_y, false);
        }

        /// <summary>
        /// Must run before InitializeTile and FinalizeEnvironment, which add to these containers.
        /// parts_count_ is replaced here rather than cleared at the end, so the tallies stay
        /// readable until the next initialization.
        /// </summary>
        public override void InitializeEnvironment()
        {
            created_diagonal_front_walls_ = new List<Pair<Vector4, Transform>>();
            created_diagonal_back_walls_ = new List<Pair<Vector4, Transform>>();
            parts_count_ = new Dictionary<string, int>();
        }

        /// <summary>
        /// Draws one tile from its obstacle classification. Open tiles and front walls both get a
        /// ground visual counted as Ground, with a different boolean passed to AddGroundVisual.
        /// Front and back walls then go through HandleWall. Roof tiles only try side edges toward
        /// -x and +x here; their roof sprites come later, from HandleRoofs.
        /// </summary>
        public override void InitializeTile(Tile tile, TileComponent tile_component, int x, int y)
        {
            ObstacleTileType tile_type = GetObstacleTileType(x, y);
            switch (tile_type)
            {
                case ObstacleTileType.NotObstacle:

                    EnvironmentUtility.AddGroundVisual(ground_sprites_, tile_component, true, false);
                    IncreasePartsCount(kGround);

                    break;
                case ObstacleTileType.FrontWall:
                    EnvironmentUtility.AddGroundVisual(ground_sprites_, tile_component, false, false);
                    IncreasePartsCount(kGround);

                    HandleWall(tile, tile_component, true, x, y);
                    break;
                case ObstacleTileType.BackWall:
                    // Back wall tiles get no ground visual beneath them.
                    HandleWall(tile, tile_component, false, x, y);
                    break;
                case ObstacleTileType.Roof:
                    HandleRoofTileSide(tile_component, x, y, 1);
                    HandleRoofTileSide(tile_component, x, y, -1);
                    break;
            }
        }

        /// <summary>
        /// Order matters here. HandleRoofs must come before HandleRoofObjects, which spawns on the
        /// locations it returns. HandleWallSplats needs the diagonal walls recorded during the tile
        /// pass, so those lists are cleared only at the very end. LogPartsCount runs after every
        /// counting pass.
        /// </summary>
        public override void FinalizeEnvironment()
        {
            var roof_tiles = HandleRoofs();
            HandleWallSplats();
            HandleGroundSplats();
            HandleGroundProps();
            HandleRoofObjects(roof_tiles);
            HandleAmbientLight();
            HandleFog();
            HandlePlayerFootStepParticleManager();

            LogPartsCount();

            // After this, FindCreatedDiagonalWall and DiagonalWallExistsFrom/To see empty lists
            // until new tiles are processed.
            created_diagonal_front_walls_.Clear();
            created_diagonal_back_walls_.Clear();
        }

        public override bool GetIsPlayerLightRequired()
        {
            return false;
        }

        /// <summary>
        /// Front wall pickers: the full, half and diagonal sprites each draw from a separate list
        /// with a separate index field.
        /// </summary>
        private Sprite GetRandomFrontWallSprite()
        {
            return RandomUtility.GetRandomItem(front_wall_sprites_, ref last_selected_front_wall_index_);
        }

        private Sprite GetRandomHalfFrontWallSprite()
        {
            return RandomUtility.GetRandomItem(half_front_wall_sprites_, ref last_selected_half_front_wall_index_);
        }

        private Sprite GetRandomDiagonalFrontWallSprite()
        {
            return RandomUtility.GetRandomItem(diagonal_front_wall_sprites_, ref last_selected_diagonal_front_wall_index_);
        }

        /// <summary>
        /// with_edge selects both the sprite list and the index field, so the two side wall
        /// variants keep independent selection state.
        /// </summary>
        private Sprite GetRandomSideWallSprite(bool with_edge)
        {
            if (with_edge)
            {
                return RandomUtility.GetRandomItem(side_wall_with_edge_sprites_, ref last_selected_side_wall_with_edge_index_);
            }
            else
            {
                return RandomUtility.GetRandomItem(side_wall_without_edge_sprites_, ref last_selected_side_wall_without_edge_index_);
            }
        }

        private Sprite GetRandomSideEdgeSprite()
        {
            return RandomUtility.GetRandomItem(side_edge_sprites_, ref last_selected_side_edge_index_);
        }

        /// <summary>
        /// Back wall pickers mirror the front ones, with their own lists and index fields.
        /// </summary>
        private Sprite GetRandomBackWallSprite()
        {
            return RandomUtility.GetRandomItem(back_wall_sprites_, ref last_selected_back_wall_index_);
        }

        private Sprite GetRandomHalfBackWallSprite()
        {
            return RandomUtility.GetRandomItem(half_back_wall_sprites_, ref last_selected_half_back_wall_index_);
        }

        private Sprite GetRandomDiagonalBackWallSprite()
        {
            return RandomUtility.GetRandomItem(diagonal_back_wall_sprites_, ref last_selected_diagonal_back_wall_index_);
        }

        /// <summary>
        /// Scans the whole map column by column and returns the locations that got a roof sprite,
        /// for HandleRoofObjects. A tile qualifies when it has pSetSprite, is of type Roof or
        /// Nothing, and Architect.CheckBeingAroundTile accepts it. That call gets the roof margins
        /// and a predicate that is true for Ground or Wall neighbors.
        /// </summary>
        private List<Vector2> HandleRoofs()
        {
            var result = new List<Vector2>();
            Tile[][] tile_map = Matrix.sSinglton.pTileMap;
            int map_width = Matrix.sSinglton.pMapWidth;
            int map_height = Matrix.sSinglton.pMapHeight;
            for (int x = 0; x < map_width; x++)
            {
                for (int y = 0; y < map_height; y++)
                {
                    Tile tile = tile_map[x][y];
                    // Null tiles and tiles not flagged pSetSprite never get a roof.
                    if (tile == null || tile.pSetSprite == false)
                        continue;

                    TileTypeEnum tile_type = tile.GetTileTypeEnum();

                    if (tile_type != TileTypeEnum.Roof && tile_type != TileTypeEnum.Nothing)
                        continue;

                    // Only the predicate's Ground-or-Wall test and the margins are decided here;
                    // the neighborhood walk is Architect's.
                    if (Architect.CheckBeingAroundTile(x, y, roofs_margin_x_size_, roofs_margin_y_size_, neighbor_tile =>
                    {
                        TileTypeEnum neighbor_tile_type = neighbor_tile.GetTileTypeEnum();
                        return neighbor_tile_type == TileTypeEnum.Ground || neighbor_tile_type == TileTypeEnum.Wall;
                    }))
                    {
                        // Roof sprites use GetRandomItem without index state, unlike the wall
                        // pickers. The stored locations are tile indices, not world positions.
                        var roof_transform = EnvironmentUtility.AddRoofVisual(RandomUtility.GetRandomItem(roof_sprites_), x, y, false);
                        result.Add(new Vector2(x, y));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Classification behind every wall decision. Only tiles whose physics is Wall are
        /// obstacles: type Wall is a front wall, and any other type is a back wall when the tile at
        /// y+1 is Ground, otherwise roof. For example, a Wall-physics tile of type Roof with ground
        /// above it is a BackWall. x and y must index an existing tile, since [x][y] is read
        /// directly.
        /// </summary>
        private ObstacleTileType GetObstacleTileType(int x, int y)
        {
            Tile tile = Matrix.sSinglton.pTileMap[x][y];

            if (tile.CheckTilePhysicEnum(TilePhysicEnum.Wall, true))
            {
                var type = tile.GetTileTypeEnum();
                if (type == TileTypeEnum.Wall)
                {
                    return ObstacleTileType.FrontWall;
                }
                else
                {
                    Tile above_tile = Matrix.sSinglton.pTileMap.FindTile(x, y+1);
                    if (above_tile.CheckTileTypeEnum(TileTypeEnum.Ground, false))
                    {
                        return ObstacleTileType.BackWall;
                    }
                    else
                    {
                        return ObstacleTileType.Roof;
                    }
                }
            }
            return ObstacleTileType.NotObstacle;
        }

        /// <summary>
        /// Chooses how a front or back wall tile is drawn from what lies on each side. The two
        /// CheckWallHalfState calls look at +1 (counted as "back") and -1 (counted as "front");
        /// they build any diagonal walls and straight half walls on that side and count them. The
        /// rest of the method decides the tile from those counts.
        /// </summary>
        private void HandleWall(Tile tile, TileComponent tile_component, bool is_front, int x, int y)
        {
            int diagonal_back_count;
            int straight_back_count;
            CheckWallHalfState(true, tile_component, is_front, x, y, 1, out diagonal_back_count, out straight_back_count);

            int diagonal_front_count;
            int straight_front_count;
            CheckWallHalfState(true, tile_component, is_front, x, y, -1, out diagonal_front_count, out straight_front_count);

            // No straight half wall on either side, so the tile is decided by its diagonal counts
            // alone. A side is normal when it has no diagonal and the other side's count isn't 2.
            if (straight_front_count + straight_back_count == 0)
            {
                bool front_normal = (diagonal_front_count == 0) && (diagonal_back_count != 2);
                bool back_normal = (diagonal_back_count == 0) && (diagonal_front_count != 2);
                // Any diagonal on the tile turns off pRequiresGeometryPass for it.
                if (front_normal == false || back_normal == false)
                {
                    tile.pRequiresGeometryPass = false;
                }

                // Only the +1 side is normal, for example diagonal_back_count 0 and
                // diagonal_front_count 1: a half wall shifted toward +1 plus a side piece facing
                // +1.
                if (back_normal && !front_normal)
                {
                    CreateHalfWall(tile_component, is_front, 1);
                    HandleSide(tile_component, is_front, x, y, 1);
                }
                else if (!back_normal && front_normal)
                {
                    // Mirror case: the half wall is shifted toward -1 and the side piece faces -1.
                    CreateHalfWall(tile_component, is_front, -1);
                    HandleSide(tile_component, is_front, x, y, -1);
                }
                else if (front_normal && back_normal)
                {
                    // Both sides plain: a full wall with a random vertical offset and side pieces
                    // in both directions; back walls also get a back wall collider here.
                    if (is_front)
                    {
                        EnvironmentUtility.AddFrontWallVisual(GetRandomFrontWallSprite(), front_wall_shadow_sprite_, tile_component, true, new Vector2(0f, front_wall_y_random_range_.GetRandomFloat()), false);
                        IncreasePartsCount(kFrontWall);
                    }
                    else
                    {
                        var back_wall_transform = EnvironmentUtility.AddBackWallVisual(GetRandomBackWallSprite(), back_wall_shadow_sprite_, tile_component.transform, new Vector2(0f, back_wall_y_random_range_.GetRandomFloat()), false, true);
                        CreateBackWallcollider(back_wall_transform);
                        IncreasePartsCount(kBackWall);
                    }

                    HandleSide(tile_component, is_front, x, y, 1);
                    HandleSide(tile_component, is_front, x, y, -1);
                }
                else if (diagonal_back_count == 2)
                {
                    // Neither side is normal and the +1 side has two diagonals: only the -1 side
                    // piece is added, with x_offset -1.
                    HandleSide(tile_component, is_front, x, y, -1, -1);
                }
                else if (diagonal_front_count == 2)
                {
                    // Neither side is normal and the -1 side has two diagonals: only the +1 side
                    // piece is added, with x_offset -1.
                    HandleSide(tile_component, is_front, x, y, 1, -1);
                }

                return;
            }
            else if (straight_front_count == 0)
            {
                // A straight half wall exists only on the +1 side. CheckWallHalfState already
                // built it, so only the -1 side piece is added here, with x_offset -1.
                HandleSide(tile_component, is_front, x, y, -1, -1);
            }
            else
            {
                // The -1 side has a straight half wall, possibly the +1 side too: the +1 side
                // piece is added with x_offset -1.
                HandleSide(tile_component, is_front, x, y, 1, -1);
            }
        }

        /// <summary>
        /// Places a half wall shifted direction / 4 * 2 along x: 0.5 for direction 1, -0.5 for -1.
        /// It then adds the wall's collider. Only the front variant gets a shadow sprite; the back
        /// one passes null.
        /// </summary>
        private void CreateHalfWall(TileComponent tile_component, bool is_front, int direction)
        {
            Transform wall_transform;
            if (is_front)
            {
                wall_transform = EnvironmentUtility.AddFrontWallVisual(GetRandomHalfFrontWallSprite(), half_front_wall_shadow_sprite_, tile_component, false, new Vector2(direction / 4f * 2f, front_wall_y_random_range_.GetRandomFloat()), false);
                IncreasePartsCount(kHalfFrontWall);
            }
            else
            {
                wall_transform = EnvironmentUtility.AddBackWallVisual(GetRandomHalfBackWallSprite(), null, tile_component.transform, new Vector2(direction / 4f * 2f, back_wall_y_random_range_.GetRandomFloat()), false, true);
                IncreasePartsCount(kHalfBackWall);
            }

            CreateHalfWallCollider(wall_transform, is_front);
        }

        /// <summary>
        /// Inspects one side (x_direction) of a wall tile. It tests for a same-kind diagonal going
        /// up (y+1) and down (y-1), and, for front tiles only, a front-to-back diagonal going up
        /// (start) and a front tile ending a run against a back wall (end). With make_it true, the
        /// diagonal checks build their visuals, and a straight start or end builds a half wall and
        /// a side piece. With make_it false it only counts, and tile_component may be null.
        /// </summary>
        private void CheckWallHalfState(bool make_it, TileComponent tile_component, bool is_front, int x, int y, int x_direction, out int diagonal_count, out int straight_count)
        {
            bool diagonal_up = CheckDiagonalWall(make_it, tile_component, is_front, is_front, x, y, x_direction, 1);

            // Short-circuit order matters: the front-to-back check, which can build a visual when
            // make_it is set, runs only for front tiles with no upward diagonal.
            bool diagonal_start_condition = is_front && !diagonal_up && CheckDiagonalWall(make_it, tile_component, true, false, x, y, x_direction, 1);

            bool diagonal_down = CheckDiagonalWall(make_it, tile_component, is_front, is_front, x, y, x_direction, -1);

            // A front tile ends a straight run here when a diagonal leaves downward, the side
            // neighbor is a back wall, and the tiles above it and on the opposite side at y+1, y
            // and y-1 are all open.
            bool diagonal_end_condition = is_front && !diagonal_up && diagonal_down
                            && GetObstacleTileType(x + x_direction, y) == ObstacleTileType.BackWall
                            && GetObstacleTileType(x - x_direction, y+1) == ObstacleTileType.NotObstacle
                            && GetObstacleTileType(x - x_direction, y) == ObstacleTileType.NotObstacle
                            && GetObstacleTileType(x - x_direction, y-1) == ObstacleTileType.NotObstacle
                            && GetObstacleTileType(x, y+1) == ObstacleTileType.NotObstacle;

            // A start only counts as straight when no downward diagonal leaves the tile as well.
            bool straight_start = diagonal_start_condition && !diagonal_down;
            bool straight_end = diagonal_end_condition;

            bool straight_condition = straight_start || straight_end;

            if (make_it && straight_condition)
            {
                // The half wall's kind follows the case: a start makes a half front wall with wall
                // side pieces, an end a half back wall whose side goes through HandleRoofTileSide.
                bool is_start = straight_start;
                CreateHalfWall(tile_component, is_start, x_direction);
                HandleSide(tile_component, is_start, x, y, x_direction);
            }

            // A start needs no upward diagonal, so the up and start cases exclude each other and
            // the count is 0, 1 or 2; HandleWall treats 2 specially.
            diagonal_count = 0;
            if (diagonal_up)
            {
                diagonal_count += 1;
            }
            if (diagonal_down)
            {
                diagonal_count += 1;
            }
            if (diagonal_start_condition)
            {
                diagonal_count += 1;
            }

            // At most 1, since the start and end cases share one flag.
            straight_count = straight_condition ? 1 : 0;
        }

        /// <summary>
        /// Tests, and with make_it builds, one diagonal wall from (x, y) to (x + x_direction, y +
        /// y_direction). is_front is the kind of the current tile and diagonal_front the kind of
        /// wall to build. The test passes when the far tile matches diagonal_target, the tile at (x
        /// + x_direction, y) misses diagonal_neighbor_target, and the tile at (x, y + y_direction)
        /// misses straight_target.
        /// </summary>
        private bool CheckDiagonalWall(bool make_it, TileComponent tile_component, bool is_front, bool diagonal_front, int x, int y, int x_direction, int y_direction)
        {
            bool result = false;

            // Front-to-front diagonals need a front wall at the far tile; every other combination
            // accepts a front or a back wall there.
            ObstacleTileType diagonal_target;
            if (is_front)
            {
                if (diagonal_front)
                {
                    diagonal_target = ObstacleTileType.FrontWall;
                }
                else
                {
                    diagonal_target = ObstacleTileType.FrontWall | ObstacleTileType.BackWall;
                }
            }
            else
            {
                diagonal_target = ObstacleTileType.FrontWall | ObstacleTileType.BackWall;
            }

            // For front-to-front, a front wall beside the tile blocks the diagonal, since the run
            // continues straight. NotObstacle makes the front-to-back test always pass. Back tiles
            // are blocked by a back wall beside them, and going down also by a roof.
            ObstacleTileType diagonal_neighbor_target;
            if (is_front)
            {
                if (diagonal_front)
                {
                    diagonal_neighbor_target = ObstacleTileType.FrontWall;
                }
                else
                {
                    diagonal_neighbor_target = ObstacleTileType.NotObstacle;
                }
            }
            else
            {
                if (y_direction > 0)
                {
                    diagonal_neighbor_target = ObstacleTileType.BackWall;
                }
                else
                {
                    diagonal_neighbor_target = ObstacleTileType.BackWall | ObstacleTileType.Roof;
                }
            }

            // Only the front-to-back case is blocked by a back wall or roof straight above or
            // below; elsewhere NotObstacle turns this test off.
            ObstacleTileType straight_target = ObstacleTileType.NotObstacle;
            if (is_front && !diagonal_front)
            {
                straight_target = ObstacleTileType.BackWall | ObstacleTileType.Roof;
            }

            // Worked case: front tile (5, 3), x_direction 1, y_direction 1, front-to-front. (6, 4)
            // must be FrontWall and (6, 3) must not be, so the test passes and a diagonal (5,
            // 3)-(6, 4) is recorded.
            var diagonal_tile = GetObstacleTileType(x + x_direction, y + y_direction);
            if ((diagonal_tile & diagonal_target) != 0)
            {
                var neighbor_vertical_tile = GetObstacleTileType(x + x_direction, y);
                if ((neighbor_vertical_tile & diagonal_neighbor_target) == 0)
                {
                    var neighbor_horizontal_tile = GetObstacleTileType(x, y + y_direction);
                    if ((neighbor_horizontal_tile & straight_target) == 0)
                    {
                        result = true;
                    }
                }
            }

            if (result && make_it)
            {
                // The normalized key lets the tile at the other end, checking back toward this
                // one, find the same entry instead of building a second visual.
                var diagon_wall_info = CreateDiagonalWallInfo(x, y, x + x_direction, y+ y_direction);
                if (FindCreatedDiagonalWall(diagon_wall_info, diagonal_front, false) == null)
                {
                    Transform wall_transform;
                    var direction = new Vector2(x_direction, y_direction);
                    if (diagonal_front)
                    {
                        wall_transform = EnvironmentUtility.AddDiagonalFrontWallVisual(GetRandomDiagonalFrontWallSprite(), diagonal_front_wall_shadow_sprite_, tile_component, direction, new Vector2(0f, front_wall_y_random_range_.GetRandomFloat()), false);
                    }
                    else
                    {
                        wall_transform = EnvironmentUtility.AddDiagonalBackWallVisual(GetRandomDiagonalBackWallSprite(), null, tile_component.transform, new Vector2(0f, back_wall_y_random_range_.GetRandomFloat()), direction, false, true);
                    }

                    // Recorded with the new transform so the later splat pass and side wall
                    // detection can find it.
                    AddDiagonalWallToDictionary(diagon_wall_info, diagonal_front, wall_transform);

                    CreateDiagonalCollider(wall_transform, direction, diagonal_front);
                }
            }

            return result;
        }

        /// <summary>
        /// Parents a diagonal collider instance under the wall visual and mirrors it to match the
        /// wall's slope.
        /// </summary>
        private void CreateDiagonalCollider(Transform visual_transform, Vector2 direction, bool is_front)
        {
            // Same-sign directions (up-right or down-left, x*y = 1) keep rotation 0; mixed signs
            // (x*y = -1) turn the collider 180 degrees about Y.
            var collider_direction_sign = Mathf.Sign(direction.x * direction.y);
            var is_negative = collider_direction_sign < 0;
            var collider_handle = is_front ? diagonal_front_wall_collider_prefab_handle_ : diagonal_back_wall_collider_prefab_handle_;
            var collider = collider_handle.AcquireInstance();
            collider.transform.SetParent(visual_transform);
            // Front colliders sit at local (0, 1), since 2 / 2 is 1; back colliders sit at the
            // visual's origin.
            collider.transform.localPosition = is_front ? (Vector2.up * 2f / 2f) : Vector2.zero;
            collider.transform.rotation = Quaternion.Euler(0f, is_negative ? 180f : 0f, 0f);

            if (is_front)
            {
                IncreasePartsCount(kDiagonalFrontWallCollider);
            }
            else
            {
                IncreasePartsCount(kDiagonalBackWallCollider);
            }
        }

        private void CreateHalfWallCollider(Transform visual_transform,  bool is_front)
        {
            var collider_handle = is_front ? half_front_wall_collider_prefab_handle_ : half_back_wall_collider_prefab_handle_;
            var collider = collider_handle.AcquireInstance();
            collider.transform.SetParent(visual_transform);
            // Half front wall colliders sit at local y 1, half back ones at y -0.5; the * 2f / 2f
            // cancels out.
            collider.transform.localPosition = (is_front ? 1f : -0.5f) * Vector2.up * 2f / 2f;
            if (is_front)
            {
                IncreasePartsCount(kHalfFrontWallCollider);
            }
            else
            {
                IncreasePartsCount(kHalfBackWallCollider);
            }
        }

        /// <summary>
        /// Side pieces face +x unrotated; for x_direction -1 the collider is turned 180 degrees
        /// about Y to mirror it.
        /// </summary>
        private void CreateSideEdgeCollider(Transform visual_transform, int x_direction)
        {
            var collider = side_edge_collider_prefab_handle_.AcquireInstance();
            collider.transform.SetParent(visual_transform);
            collider.transform.localPosition = Vector2.zero;
            collider.transform.rotation = Quaternion.Euler(0f, x_direction > 0 ? 0 : 180f, 0f);

            IncreasePartsCount(kSideEdgeCollider);
        }

        /// <summary>
        /// Picks the collider prefab of the matching with_edge variant and orients it like the side
        /// edge colliders.
        /// </summary>
        private void CreateSideWallCollider(Transform visual_transform, int x_direction, bool with_edge)
        {
            var collider_handle = with_edge ? side_wall_with_edge_collider_prefab_handle_ : side_wall_without_edge_collider_prefab_handle_;
            var collider = collider_handle.AcquireInstance();
            collider.transform.SetParent(visual_transform);
            collider.transform.localPosition = Vector2.zero;
            collider.transform.rotation = Quaternion.Euler(0f, x_direction > 0 ? 0 : 180f, 0f);

            if (with_edge)
            {
                IncreasePartsCount(kSideWallWithEdgeCollider);
            }
            else
            {
                IncreasePartsCount(kSideWallWithoutEdgeCollider);
            }
        }

        private void CreateBackWallcollider(Transform visual_transform)
        {
            var collider = back_wall_collider_.AcquireInstance();
            collider.transform.SetParent(visual_transform);
            collider.transform.localPosition = Vector2.zero;

            IncreasePartsCount(kBackWallCollider);
        }

        /// <summary>
        /// Front wall tiles get side walls or side edges through HandleWallTileSide; back wall
        /// tiles only get side edges, through HandleRoofTileSide. x_offset is forwarded unchanged
        /// to the visual offset.
        /// </summary>
        private void HandleSide(TileComponent tile_component, bool is_front, int x, int y, int x_direction, float x_offset = 0f)
        {
            if (is_front)
            {
                HandleWallTileSide(tile_component, x, y, x_direction, x_offset);
            }
            else
            {
                HandleRoofTileSide(tile_component, x, y, x_direction, x_offset);
            }
        }

        /// <summary>
        /// Looks at the tile beside, at (x + x_direction, y), read without a bounds check. Beside
        /// ground it adds a side wall, the edged variant when the tile above is Roof. Beside Roof
        /// or Nothing it adds a horizontally flipped side edge. Any other neighbor gets nothing.
        /// </summary>
        private void HandleWallTileSide(TileComponent tile_component, int x, int y, int x_direction, float x_offset)
        {
            TileTypeEnum neighbor_tile_type = Matrix.sSinglton.pTileMap[x + x_direction][y].GetTileTypeEnum();
            if (neighbor_tile_type == TileTypeEnum.Ground)
            {
                if (Matrix.sSinglton.pTileMap[x][y + 1].CheckTileTypeEnum(TileTypeEnum.Roof, true))
                {
                    AddSideWallVisual(tile_component, true, x_direction, x_offset);
                }
                else
                {
                    AddSideWallVisual(tile_component, false, x_direction, x_offset);
                }
            }
            else if (neighbor_tile_type == TileTypeEnum.Roof || neighbor_tile_type == TileTypeEnum.Nothing)
            {
                AddSideEdgeVisual(tile_component, x_direction, true, x_offset);
            }
        }

        /// <summary>
        /// Adds a side edge only where ground lies beside the tile. It always does so when the tile
        /// below isn't a front wall. When it is one, CheckWallHalfState runs on that wall tile, and
        /// the edge is added only if the wall has a diagonal on this side.
        /// </summary>
        private void HandleRoofTileSide(TileComponent tile_component, int x, int y, int x_direction, float x_offset = 0f)
        {
            TileTypeEnum neighbor_tile_type = Matrix.sSinglton.pTileMap[x + x_direction][y].GetTileTypeEnum();
            if (neighbor_tile_type == TileTypeEnum.Ground)
            {
                bool create_edge = false;

                var below_roof = GetObstacleTileType(x, y - 1);
                if (below_roof != ObstacleTileType.FrontWall)
                {
                    create_edge = true;
                }
                else
                {
                    int straight_back_count;
                    int diagonal_back_count;
                    // make_it false: counts only and builds nothing, so passing a null tile
                    // component is fine.
                    CheckWallHalfState(false, null, true, x, y-1, x_direction, out diagonal_back_count, out straight_back_count);
                    create_edge = diagonal_back_count > 0;
                }

                if (create_edge)
                {
                    AddSideEdgeVisual(tile_component, x_direction, false, x_offset);
                }
            }
        }

        /// <summary>
        /// Side walls pass (x_offset, -1) as the first offset argument and zero as the second; side
        /// edges pass them the other way round, with (x_offset, -2). Each visual gets its collider
        /// parented under it.
        /// </summary>
        private void AddSideWallVisual(TileComponent tile_component, bool with_edge, int x_direction, float x_offset)
        {
            var side_wall_transform = EnvironmentUtility.AddSideWallVisual(GetRandomSideWallSprite(with_edge), null, tile_component.transform, x_direction, new Vector2(x_offset, -1f), Vector2.zero, false, false, true);
            IncreasePartsCount(kSideWall);

            CreateSideWallCollider(side_wall_transform, x_direction, with_edge);
        }

        private void AddSideEdgeVisual(TileComponent tile_component, int x_direction, bool additional_horizontal_flip, float x_offset)
        {
            var side_edge_transform = EnvironmentUtility.AddSideWallVisual(GetRandomSideEdgeSprite(), null, tile_component.transform, x_direction, Vector2.zero, new Vector2(x_offset, -2f), additional_horizontal_flip, false, true);
            IncreasePartsCount(kSideEdge);

            CreateSideEdgeCollider(side_edge_transform, x_direction);
        }

        /// <summary>
        /// The predicate accepts every entry, so any configured splat can be picked, weighted by
        /// its probability; the chosen index is then read back from the same list.
        /// </summary>
        private Sprite GetRandomFrontWallSplatSprite(float wall_length)
        {
            var random_index = RandomUtility.GetRandomItemWithChance<Sprite, SpriteProbabilityPair>(front_wall_splat_sprites_, sprite=> { return true; });
            return front_wall_splat_sprites_[random_index].pPair1;
        }

        /// <summary>
        /// Same weighted pick, over prefab handles for diagonal front wall splats.
        /// </summary>
        private InstantiatorHandle GetRandomDiagonalFrontWallSplat()
        {
            var random_index = RandomUtility.GetRandomItemWithChance<PrefabHandle, PrefabHandleProbabilityPair>(diagonal_front_wall_splats_, sprite => { return true; });
            return diagonal_front_wall_splats_[random_index].pPair1;
        }

        /// <summary>
        /// Creates the parent under the matrix on first use within a HandleWallSplats run.
        /// </summary>
        private Transform GetWallRoofSplatsParentTransform()
        {
            if (wall_roof_splats_parent_transform_ == null)
            {
                wall_roof_splats_parent_transform_ = new GameObject("Wall Roofs").transform;
                wall_roof_splats_parent_transform_.SetParent(Matrix.sSinglton.transform);
            }
            return wall_roof_splats_parent_transform_;
        }

        /// <summary>
        /// Detects wall spans first: front, back, then side walls. Back and side detection read the
        /// diagonal walls recorded in the tile pass, so this must run before FinalizeEnvironment
        /// clears them. Front and diagonal front spans get wall splats; all six kinds get roof
        /// splats.
        /// </summary>
        private void HandleWallSplats()
        {
            // Reset so that a parent left over from an earlier run isn't reused.
            wall_roof_splats_parent_transform_ = null;

            List<Vector3> front_walls;
            List<Vector4> diagonal_front_walls;
            DetectFrontWalls(out front_walls, out diagonal_front_walls);
            List<Vector3> back_walls;
            List<Vector4> diagonal_back_walls;
            DetectBackWalls(out back_walls, out diagonal_back_walls);
            List<Vector3> right_side_walls, left_side_walls;
            DetectSideWalls(1, out right_side_walls);
            DetectSideWalls(-1, out left_side_walls);

            if (show_wall_detection_walls_)
            {
                ShowWallsWithLines(front_walls, back_walls, diagonal_front_walls, diagonal_back_walls, right_side_walls, left_side_walls);
            }

            // Only front-facing walls get wall splats; back and side walls get only the roof
            // splats below.
            HandleFrontWallSplats(front_walls);
            HandleDiagonalWallSplats(diagonal_front_walls);

            HandleWallRoofSplats(front_walls, back_walls, diagonal_front_walls, diagonal_back_walls, right_side_walls, left_side_walls);

            wall_roof_splats_parent_transform_ = null;
        }

        private void HandleWallRoofSplats(List<Vector3> front_walls, List<Vector3> back_walls, List<Vector4> diagonal_front_walls, List<Vector4> diagonal_back_walls, List<Vector3> left_side_walls, List<Vector3> right_side_walls)
        {
            HandleFrontWallRoofSplats(front_walls);
            HandleBackWallRoofSplats(back_walls);
            HandleRightSideWallRoofSplats(right_side_walls);
            HandleLeftSideWallRoofSplats(left_side_walls);
            HandleDiagonalFrontWallRoofSplats(diagonal_front_walls);
            HandleDiagonalBackWallRoofSplats(diagonal_back_walls);
        }

        /// <summary>
        /// For each horizontal front span, Distribution spreads splats over the span's world-space
        /// length, and each is placed at the interpolated point.
        /// </summary>
        private void HandleFrontWallRoofSplats(List<Vector3> front_walls)
        {
            for (int wall_index = 0; wall_index < front_walls.Count; wall_index++)
            {
                var wall = front_walls[wall_index];
                Vector2 wall_min;
                Vector2 wall_max;
                float wall_size;
                GetWallProperties(wall, true, out wall_min, out wall_max, out wall_size);

                Distribution(wall_size, front_wall_roof_splat_parameters_.max_size_, front_wall_roof_splat_parameters_.required_area_, front_wall_roof_splat_parameters_.on_line_random_range_, (t) =>
                {
                    var position = Vector2.Lerp(wall_min, wall_max, t);
                    AddFrontWallRoofSplatVisual(position);
                });
            }
        }

        private void AddFrontWallRoofSplatVisual(Vector2 position)
        {
            // Raised by 1 plus a random distance from the wall line.
            position += new Vector2(0f, 1f + front_wall_roof_splat_parameters_.distance_from_line_random_range_.GetValue());

            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("FW roof splat", front_wall_roof_splat_parameters_.GetRandomSplat(), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, -1f), Color.white, GetWallRoofSplatsParentTransform(), position, Quaternion.identity, false, false, false, front_wall_roof_splat_parameters_.pMaterial);
            IncreasePartsCount(kFrontWallRoofSplat);
        }

        private void HandleBackWallRoofSplats(List<Vector3> back_walls)
        {
            for (int wall_index = 0; wall_index < back_walls.Count; wall_index++)
            {
                var wall = back_walls[wall_index];
                Vector2 wall_min;
                Vector2 wall_max;
                float wall_size;
                GetWallProperties(wall, true, out wall_min, out wall_max, out wall_size);

                Distribution(wall_size, back_wall_roof_splat_parameters_.max_size_, back_wall_roof_splat_parameters_.required_area_, back_wall_roof_splat_parameters_.on_line_random_range_, (t) =>
                {
                    var position = Vector2.Lerp(wall_min, wall_max, t);
                    AddBackWallRoofSplatVisual(position);
                });
            }
        }

        private void AddBackWallRoofSplatVisual(Vector2 position)
        {
            // Back roof splats move up by 1 - distance, so larger distances bring them closer to
            // the wall line.
            float distance_from_wall_line = back_wall_roof_splat_parameters_.distance_from_line_random_range_.GetValue();
            var diagonal_back_wall_distance_direction = new Vector2(0f, 1f - distance_from_wall_line);
            position += diagonal_back_wall_distance_direction;

            // Example: distance 0.25 moves the splat up 0.75, and the extra y value passed below
            // is -0.75 - 1 - 0.01 = -1.76.
            float add_y_to_prevent_z_fight = -diagonal_back_wall_distance_direction.y - 1 - 0.01f;

            // Flipped vertically through QuaternionUtility, while front roof splats use no
            // rotation.
            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("BW roof splat", back_wall_roof_splat_parameters_.GetRandomSplat(), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, add_y_to_prevent_z_fight), Color.white, GetWallRoofSplatsParentTransform(), position, QuaternionUtility.CreateVerticalFlipQuaternion(true), false, false, false, back_wall_roof_splat_parameters_.pMaterial);
            IncreasePartsCount(kBackWallRoofSplat);
        }

        private void HandleRightSideWallRoofSplats(List<Vector3> side_walls)
        {
            for (int wall_index = 0; wall_index < side_walls.Count; wall_index++)
            {
                var wall = side_walls[wall_index];
                Vector2 wall_min;
                Vector2 wall_max;
                float wall_size;
                GetWallProperties(wall, false, out wall_min, out wall_max, out wall_size);

                Distribution(wall_size, right_side_wall_roof_splat_parameters_.max_size_, right_side_wall_roof_splat_parameters_.required_area_, right_side_wall_roof_splat_parameters_.on_line_random_range_, (t) =>
                {
                    var position = Vector2.Lerp(wall_min, wall_max, t);
                    AddRightSideWallRoofSplatVisual(position);
                });
            }
        }

        /// <summary>
        /// Right side roof splats shift by -1 + distance along x and turn -90 degrees about z; the
        /// left side below mirrors this with 1 - distance and +90 degrees.
        /// </summary>
        private void AddRightSideWallRoofSplatVisual(Vector2 position)
        {
            float distance_from_wall_line = right_side_wall_roof_splat_parameters_.distance_from_line_random_range_.GetValue();
            var diagonal_back_wall_distance_direction = new Vector2(-1f + distance_from_wall_line, 0f);
            position += diagonal_back_wall_distance_direction;

            float add_y_to_prevent_z_fight = -2f;

            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("RS roof splat", right_side_wall_roof_splat_parameters_.GetRandomSplat(), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, add_y_to_prevent_z_fight), Color.white, GetWallRoofSplatsParentTransform(), position, Quaternion.Euler(0f, 0f, -90f), false, false, false, right_side_wall_roof_splat_parameters_.pMaterial);
            IncreasePartsCount(kRightSideWallRoofSplat);
        }

        private void HandleLeftSideWallRoofSplats(List<Vector3> side_walls)
        {
            for (int wall_index = 0; wall_index < side_walls.Count; wall_index++)
            {
                var wall = side_walls[wall_index];
                Vector2 wall_min;
                Vector2 wall_max;
                float wall_size;
                GetWallProperties(wall, false, out wall_min, out wall_max, out wall_size);

                Distribution(wall_size, left_side_wall_roof_splat_parameters_.max_size_, left_side_wall_roof_splat_parameters_.required_area_, left_side_wall_roof_splat_parameters_.on_line_random_range_, (t) =>
                {
                    var position = Vector2.Lerp(wall_min, wall_max, t);
                    AddLeftWallRoofSplatVisual(position);
                });
            }
        }

        private void AddLeftWallRoofSplatVisual(Vector2 position)
        {
            float distance_from_wall_line = left_side_wall_roof_splat_parameters_.distance_from_line_random_range_.GetValue();
            var diagonal_back_wall_distance_direction = new Vector2(1f - distance_from_wall_line, 0f);
            position += diagonal_back_wall_distance_direction;

            float add_y_to_prevent_z_fight = -2f;

            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("LS roof splat", left_side_wall_roof_splat_parameters_.GetRandomSplat(), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, add_y_to_prevent_z_fight), Color.white, GetWallRoofSplatsParentTransform(), position, Quaternion.Euler(0f, 0f, 90f), false, false, false, left_side_wall_roof_splat_parameters_.pMaterial);
            IncreasePartsCount(kLeftSideWallRoofSplat);
        }

        private void HandleDiagonalFrontWallRoofSplats(List<Vector4> diagonal_walls)
        {
            for (int wall_index = 0; wall_index < diagonal_walls.Count; wall_index++)
            {
                var wall = diagonal_walls[wall_index];
                Vector2 wall_min;
                Vector2 wall_max;
                Vector2 direction;
                float wall_size;
                GetDiagonalWallProperties(wall, out wall_min, out wall_max, out direction, out wall_size);

                Distribution(wall_size, diagonal_front_wall_roof_splat_parameters_.max_size_, diagonal_front_wall_roof_splat_parameters_.required_area_, diagonal_front_wall_roof_splat_parameters_.on_line_random_range_, (t) =>
                {
                    var position = Vector2.Lerp(wall_min, wall_max, t);
                    AddDiagonalFrontWallRoofSplatVisual(position, direction);
                });
            }
        }

        /// <summary>
        /// Pushes the splat off the diagonal line along its unit normal by 1 + distance. The extra
        /// y value passed below is chosen so that position.y plus that value equals
        /// RoundMultiplyOf(position.y, 2) - 1.03.
        /// </summary>
        private void AddDiagonalFrontWallRoofSplatVisual(Vector2 position, Vector2 direction)
        {
            // For a front wall this normal has positive y: (-1, 1) normalized for a rising wall,
            // (1, 1) normalized for a falling one.
            var distance_direction = GetDiagonalWallDistanceDirection(true, direction);
            var distance_from_wall_line = diagonal_front_wall_roof_splat_parameters_.distance_from_line_random_range_.GetValue();
            var diagonal_back_wall_distance_direction = distance_direction * (1f + distance_from_wall_line);
            position += diagonal_back_wall_distance_direction;

            float add_y_to_prevent_z_fight = MathUtility.RoundMultiplyOf(position.y, 2f) - 1f - 0.03f;
            float y_difference = add_y_to_prevent_z_fight - position.y;

            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("DFW roof splat", diagonal_front_wall_roof_splat_parameters_.GetRandomSplat(), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, y_difference), Color.white, GetWallRoofSplatsParentTransform(), position, GetDiagonalWallRoofSplatRotation(true, direction), false, false, false, diagonal_front_wall_roof_splat_parameters_.pMaterial);
            IncreasePartsCount(kDiagonalFrontWallRoofSplat);
        }

        private void HandleDiagonalBackWallRoofSplats(List<Vector4> diagonal_walls)
        {
            for (int wall_index = 0; wall_index < diagonal_walls.Count; wall_index++)
            {
                var wall = diagonal_walls[wall_index];
                Vector2 wall_min;
                Vector2 wall_max;
                Vector2 direction;
                float wall_size;
                GetDiagonalWallProperties(wall, out wall_min, out wall_max, out direction, out wall_size);

                Distribution(wall_size, diagonal_back_wall_roof_splat_parameters_.max_size_, diagonal_back_wall_roof_splat_parameters_.required_area_, diagonal_back_wall_roof_splat_parameters_.on_line_random_range_, (t) =>
                {
                    var position = Vector2.Lerp(wall_min, wall_max, t);
                    AddDiagonalBackWallRoofSplatVisual(position, direction);
                });
            }
        }

        private void AddDiagonalBackWallRoofSplatVisual(Vector2 position, Vector2 direction)
        {
            var distance_direction = GetDiagonalWallDistanceDirection(false, direction);
            float distance_from_wall_line = diagonal_back_wall_roof_splat_parameters_.distance_from_line_random_range_.GetValue();
            // The back normal is the negated front one, and the factor -1 + distance is negative
            // for distances under 1. The net offset is therefore the front normal times 1 -
            // distance, again toward +y.
            var diagonal_back_wall_distance_direction = distance_direction * (-1f + distance_from_wall_line);
            position += diagonal_back_wall_distance_direction;

            // Same level rule as for diagonal front roof splats: the final y lands at the rounded
            // multiple of 2 minus 1.03.
            float add_y_to_prevent_z_fight = MathUtility.RoundMultiplyOf(position.y, 2f) - 1f - 0.03f;
            float y_difference = add_y_to_prevent_z_fight - position.y;

            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("DBW roof splat", diagonal_back_wall_roof_splat_parameters_.GetRandomSplat(), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, y_difference), Color.white, GetWallRoofSplatsParentTransform(), position, GetDiagonalWallRoofSplatRotation(false, direction), false, false, false, diagonal_back_wall_roof_splat_parameters_.pMaterial);
            IncreasePartsCount(kDiagonalBackWallRoofSplat);
        }

        /// <summary>
        /// Straight spans store inclusive tile indices, so length is end - start + 1. Splats sit at
        /// the centers of equal slices: start 3, end 9 and 3 tiles per splat give length 7 and 2
        /// splats, at x 4.75 and 8.25. A span shorter than wall_per_splat_count_ gets none.
        /// </summary>
        private void HandleFrontWallSplats(List<Vector3> front_walls)
        {
            for (int wall_index = 0; wall_index < front_walls.Count; wall_index++)
            {
                var wall = front_walls[wall_index];
                var wall_length = (wall.z - wall.x + 1);
                int wall_floor = (int)wall.y;
                var wall_splat_count = Mathf.FloorToInt(wall_length / wall_per_splat_count_);
                for (int splat_index = 0; splat_index < wall_splat_count; splat_index++)
                {
                    var location = wall.x + (splat_index + 0.5f) * (wall_length / wall_splat_count);
                    AddFrontWallSplatVisual(location, wall_floor, wall_length * 2f);
                }
            }
        }

        /// <summary>
        /// Floors x to pick the tile and keeps the fraction as a local x offset, so 4.75 becomes
        /// tile 4 with offset 0.75. The splat is parented to that tile's main visual, 0.01 below
        /// the lower bound of the front wall offset range.
        /// </summary>
        private void AddFrontWallSplatVisual(float x, int y, float wall_length)
        {
            var matrix = Matrix.sSinglton;
            var x_as_int = Mathf.FloorToInt(x);
            var x_offset = x - x_as_int;
            var tile = matrix.pTileMap[x_as_int][y];
            var tile_component = tile.pTileComponent;
            var tile_transform = tile_component.pMainVisualTransform;

            PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder("Wall splat", GetRandomFrontWallSplatSprite(wall_length), RenderOrderEnum.DEFAULT_Object3D, false, new Vector2(0f, -0.01f + front_wall_y_random_range_.pLowerBound), Color.white, tile_transform, new Vector2(x_offset, 0f), Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated);
            IncreasePartsCount(kFrontWallSplat);
        }

        /// <summary>
        /// Diagonal spans from detection have the smaller x first, and their length counts diagonal
        /// steps (z - x). For each splat, the code finds which one-step segment its location falls
        /// on and looks up the visual recorded for that segment. It then offsets the splat from the
        /// segment's midpoint by rest along the wall direction.
        /// </summary>
        private void HandleDiagonalWallSplats(List<Vector4> diagonal_front_walls)
        {
            for (int wall_index = 0; wall_index < diagonal_front_walls.Count; wall_index++)
            {
                var wall = diagonal_front_walls[wall_index];
                var wall_length = wall.z - wall.x;
                var wall_splat_count = Mathf.CeilToInt(wall_length / wall_per_splat_count_);
                for (int splat_index = 0; splat_index < wall_splat_count; splat_index++)
                {
                    // Worked case: wall (2, 5)-(6, 1) with 3 tiles per splat gives length 4 and
                    // ceil(4 / 3) = 2 splats. Locations 1 and 3 fall on segments (3, 4)-(4, 3) and
                    // (5, 2)-(6, 1), each with rest -0.5.
                    var location = (splat_index + 0.5f) * wall_length / wall_splat_count;

                    var floored_location = Mathf.FloorToInt(location);
                    var ceiled_location = floored_location + 1f;
                    // rest lies in [-0.5, 0.5): the location's distance from the middle of its
                    // step.
                    var rest = (location - floored_location - 0.5f);

                    var direction = new Vector2(Mathf.Sign(wall.z - wall.x), Mathf.Sign(wall.w - wall.y));
                    var point1_x = wall.x + direction.x * floored_location;
                    var point1_y = wall.y + direction.y * floored_location;
                    var point2_x = wall.x + direction.x * ceiled_location;
                    var point2_y = wall.y + direction.y * ceiled_location;

                    // log_warning is true, so a segment with no recorded visual is reported in the
                    // log.
                    var visual_transform = FindCreatedDiagonalWall(point1_x, point1_y, point2_x, point2_y, true, true);
                    AddDiagonalWallSplatVisual(visual_transform, direction, direction*rest, wall_length * 2f);
                }
            }
        }

        private void AddDiagonalWallSplatVisual(Transform visual_transform, Vector2 direction, Vector2 offset, float wall_length)
        {
            // A falling wall (direction.y < 0) turns the splat 180 degrees about Y.
            var is_negative = direction.y < 0f;

            var prefab_handle = GetRandomDiagonalFrontWallSplat();
            var splat = prefab_handle.AcquireInstance();
            splat.transform.SetParent(visual_transform);
            // The local position is the along-wall offset doubled.
            splat.transform.localPosition = offset * 2f;
            splat.transform.localRotation = Quaternion.Euler(0f, is_negative ? 180f : 0f, 0f);
            IncreasePartsCount(kDiagonalWallSplat);
        }

        /// <summary>
        /// Placement is delegated to EnvironmentUtility with a ground-physics filter; only the
        /// returned count is tallied here.
        /// </summary>
        private void HandleGroundSplats()
        {
            var splats_count = EnvironmentUtility.HandleSplatsInTileContainers(ground_splat_range_, min_not_ground_splated_tiles_count_, tile => tile.CheckTilePhysicEnum(TilePhysicEnum.Ground, false), ground_splats_);
            IncreasePartsCount(kGroundSplat, splats_count);
        }

        /// <summary>
        /// Horizontal spans (x_start, y, x_end) and vertical spans (x, y_start, y_end) are widened
        /// by half a tile at each end before Architect.LocationToPosition, so size covers whole
        /// tiles. For span (3, 5, 6) the locations run from 2.5 to 6.5, four tiles.
        /// </summary>
        private static void GetWallProperties(Vector3 wall, bool is_horizontal, out Vector2 min, out Vector2 max, out float size)
        {
            if (is_horizontal)
            {
                min = Architect.LocationToPosition(new Vector2(wall.x - 0.5f, wall.y));
                max = Architect.LocationToPosition(new Vector2(wall.z + 0.5f, wall.y));
                size = max.x - min.x;
            }
            else
            {
                min = Architect.LocationToPosition(new Vector2(wall.x, wall.y - 0.5f));
                max = Architect.LocationToPosition(new Vector2(wall.x, wall.z + 0.5f));
                size = max.y - min.y;
            }
        }

        /// <summary>
        /// Diagonal endpoints are tile centers, with no widening; direction holds the signs of one
        /// step, and size is the straight world distance between the endpoints.
        /// </summary>
        private static void GetDiagonalWallProperties(Vector4 wall, out Vector2 min, out Vector2 max, out Vector2 direction, out float size)
        {
            min = Architect.LocationToPosition(new Vector2(wall.x, wall.y));
            max = Architect.LocationToPosition(new Vector2(wall.z, wall.w));
            direction = new Vector2(Mathf.Sign(wall.z - wall.x), Mathf.Sign(wall.w - wall.y));
            size = Vector2.Distance(min, max);
        }

        /// <summary>
        /// Returns the unit normal of a diagonal wall, pointing toward +y for front walls. A rising
        /// wall (1, 1) gets (-1, 1)/√2 and a falling wall (1, -1) gets (1, 1)/√2. Back walls get
        /// the opposite normal.
        /// </summary>
        public static Vector2 GetDiagonalWallDistanceDirection(bool is_front, Vector2 wall_direction)
        {
            Vector2 distance_direction;
            if (wall_direction.y > 0f)
            {
                distance_direction = new Vector2(-1f, 1f).normalized;
            }
            else
            {
                distance_direction = new Vector2(1f, 1f).normalized;
            }
            if (is_front == false)
            {
                distance_direction *= -1f;
            }
            return distance_direction;
        }

        /// <summary>
        /// Front roof splats are flipped horizontally on falling walls. Back roof splats turn 180
        /// degrees about z on rising walls and 90 degrees otherwise.
        /// </summary>
        public static Quaternion GetDiagonalWallRoofSplatRotation(bool is_front, Vector2 wall_direction)
        {
            if (is_front)
            {
                return QuaternionUtility.CreateHorizontalFlipQuaternion(wall_direction.y < 0f);
            }
            else
            {
                return Quaternion.Euler(0f, 0f, wall_direction.y > 0f ? 180f : 90f);
            }
        }

        /// <summary>
        /// Spreads placements over the middle of a segment, leaving max_size / 2 free at each end
        /// and using one object per each_object_required_space of what remains. Example: area 10,
        /// max 2 and space 3 leave 8, giving 2 objects, used ratio 0.8 and t values 0.3 and 0.7
        /// before jitter. When area_size doesn't exceed max_size, object_count is zero or negative
        /// and nothing is placed.
        /// </summary>
        private static void Distribution(float area_size, float max_size, float each_object_required_space, RangeValue random_range, Action<float> placement_action)
        {
            float remained_size = area_size - max_size;
            int object_count = Mathf.FloorToInt(remained_size / each_object_required_space);
            float used_size_ratio = remained_size / area_size;
            float unused_size_ratio = 1f - used_size_ratio;

            for (int index = 0; index < object_count; index++)
            {
                float t = unused_size_ratio / 2f + (index + 0.5f) * (used_size_ratio / object_count);
                float random_difference = random_range.GetValue();
                
                // The jitter is drawn in world units and divided by area_size to become a t
                // offset.
                random_difference /= area_size;
                    
                // The clamp keeps the jittered t inside the free ends, [0.1, 0.9] in the example
                // above.
                t = Mathf.Clamp(t + random_difference, unused_size_ratio / 2f, 1f - unused_size_ratio / 2f);

                placement_action(t);
            }
        }

        /// <summary>
        /// Debug view only: all lines go under one root object below the matrix.
        /// </summary>
        private void ShowWallsWithLines(List<Vector3> front_walls, List<Vector3> back_walls, List<Vector4> diagonal_front_walls, List<Vector4> diagonal_back_walls, List<Vector3> left_side_walls, List<Vector3> right_side_walls)
        {
            var line_width = 0.5f;
            var lines_root_object = new GameObject("Debug lines");
            lines_root_object.transform.SetParent(Matrix.sSinglton.transform);
            ShowHorizontalWallLines(front_walls, lines_root_object.transform, Color.magenta, kFrontWall, line_width);
            ShowHorizontalWallLines(back_walls, lines_root_object.transform, Color.red, kBackWall, line_width);
            ShowDiagonalWallLines(diagonal_front_walls, lines_root_object.transform, Color.green, "Diagonal F wall", line_width);
            ShowDiagonalWallLines(diagonal_back_walls, lines_root_object.transform, Color.cyan, "Diagonal B wall", line_width);
            ShowVerticalWallLines(left_side_walls, lines_root_object.transform, Color.black, "Left Side wall", line_width);
            ShowVerticalWallLines(right_side_walls, lines_root_object.transform, Color.white, "Right Side wall", line_width);
        }

        /// <summary>
        /// Ends are widened by half a tile, as in GetWallProperties, so the lines match the spans
        /// used for roof splats.
        /// </summary>
        private void ShowHorizontalWallLines(List<Vector3> walls, Transform lines_parent, Color color, string name, float line_width)
        {
            for (int wall_index = 0; wall_index < walls.Count; wall_index++)
            {
                var wall = walls[wall_index];
                var line = TestUtility.CreateLine(name, Architect.LocationToPosition(new Vector2(wall.x - 0.5f, wall.y)), Architect.LocationToPosition(new Vector2(wall.z + 0.5f, wall.y)), color, line_width);
                line.transform.SetParent(lines_parent);
            }
        }

        private void ShowVerticalWallLines(List<Vector3> walls, Transform lines_parent, Color color, string name, float line_width)
        {
            for (int wall_index = 0; wall_index < walls.Count; wall_index++)
            {
                var wall = walls[wall_index];
                var line = TestUtility.CreateLine(name, Architect.LocationToPosition(new Vector2(wall.x, wall.y - 0.5f)), Architect.LocationToPosition(new Vector2(wall.x, wall.z + 0.5f)), color, line_width);
                line.transform.SetParent(lines_parent);
            }
        }

        private void ShowDiagonalWallLines(List<Vector4> walls, Transform lines_parent, Color color, string name, float line_width)
        {
            for (int wall_index = 0; wall_index < walls.Count; wall_index++)
            {
                var wall = walls[wall_index];
                var target_point1 = new Vector2(wall.x, wall.y);
                var target_point2 = new Vector2(wall.z, wall.w);
                // Zero, so diagonal lines end exactly at the endpoint tile centers.
                Vector2 line_prolong = Vector2.zero;
                var line = TestUtility.CreateLine(name, Architect.LocationToPosition(target_point1 - line_prolong), Architect.LocationToPosition(target_point2 + line_prolong), color, line_width);
                line.transform.SetParent(lines_parent);
            }
        }

        /// <summary>
        /// Collects tiles that face ground at x + wall_face_direction and merges them into vertical
        /// spans (x, y_start, y_end). Roof tiles always qualify. Back wall tiles qualify only when
        /// no recorded diagonal leaves them toward the face side. This needs the diagonal lists
        /// filled by the tile pass.
        /// </summary>
        private void DetectSideWalls(int wall_face_direction, out List<Vector3> side_walls)
        {
            var outsiders = Matrix.sSinglton.pTileMap.FindTiles(
                (x, y, tile) =>
                {
                    if (tile != null)
                    {
                        bool add_as_wall_face = false;
                        ObstacleTileType outside_tile_type = GetObstacleTileType(x, y);
                        if (outside_tile_type == ObstacleTileType.Roof)
                        {
                            add_as_wall_face = true;
                        }
                        else if (outside_tile_type == ObstacleTileType.BackWall)
                        {
                            // && binds tighter than ||: facing +x needs no diagonal starting at
                            // this tile, and facing -x needs none ending at it.
                            add_as_wall_face = wall_face_direction > 0 && !DiagonalWallExistsFrom(x, y)
                                            || wall_face_direction < 0 && !DiagonalWallExistsTo(x, y);
                        }
                        if (add_as_wall_face)
                        {
                            return Matrix.sSinglton.pTileMap.FindTile(x + wall_face_direction, y).CheckTileTypeEnum(TileTypeEnum.Ground, false);
                        }
                    }
                    return false;
                });

            // Only tiles that pass CheckTileVisualState are merged into spans.
            side_walls = new List<Vector3>();
            for (int tile_index = 0; tile_index < outsiders.Count; tile_index++)
            {
                var tile = outsiders[tile_index];
                if (CheckTileVisualState(tile))
                {
                    AddToFrontWalls(side_walls, tile.pLocation, false);
                }
            }
        }

        /// <summary>
        /// Front spans come from every tile of type Wall, whatever its physics.
        /// </summary>
        private void DetectFrontWalls(out List<Vector3> front_walls, out List<Vector4> diagonal_front_walls)
        {
            var wall_tiles = Matrix.sSinglton.pTileMap.FindTiles((x, y, tile) => { return tile.GetTileTypeEnum() == TileTypeEnum.Wall; });
            DetectWalls(wall_tiles, out front_walls, out diagonal_front_walls);
        }

        /// <summary>
        /// Back spans use the full obstacle classification, so they require Wall physics and ground
        /// above.
        /// </summary>
        private void DetectBackWalls(out List<Vector3> back_walls, out List<Vector4> diagonal_back_walls)
        {
            var wall_tiles = Matrix.sSinglton.pTileMap.FindTiles((x, y, tile) => { return GetObstacleTileType(x, y) == ObstacleTileType.BackWall; });
            DetectWalls(wall_tiles, out back_walls, out diagonal_back_walls);
        }

        /// <summary>
        /// Merges each tile that passes CheckTileVisualState in list order. AddToWalls tries the
        /// diagonal spans first and falls back to a straight span.
        /// </summary>
        private void DetectWalls(List<Tile> wall_tiles, out List<Vector3> walls, out List<Vector4> diagonal_walls)
        {
            walls = new List<Vector3>();
            diagonal_walls = new List<Vector4>();
            for (int wall_index = 0; wall_index < wall_tiles.Count; wall_index++)
            {
                var tile = wall_tiles[wall_index];
                if (CheckTileVisualState(tile))
                {
                    AddToWalls(walls, diagonal_walls, tile.pLocation);
                }
            }
        }

        /// <summary>
        /// Requires pSetSprite and, on the tile's room, EnvironmentMatrixPassTileContainerData with
        /// pSpawnTileSplat set; a room without that data yields false.
        /// </summary>
        private static bool CheckTileVisualState(Tile tile)
        {
            if (tile.pSetSprite)
            {
                var room = tile.GetRoom();
                var container_data = room.pDataCollection.GetData<EnvironmentMatrixPassTileContainerData>();
                if (container_data != null)
                {
                    if (container_data.pSpawnTileSplat)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A tile diagonal to a span end joins the diagonal list; only otherwise is it merged into
        /// a straight span.
        /// </summary>
        private void AddToWalls(List<Vector3> front_walls, List<Vector4> diagonal_walls, Vector2 tile_location)
        {
            if (AddToDiagonalWalls(front_walls, diagonal_walls, tile_location) == false)
            {
                AddToFrontWalls(front_walls, tile_location, true);
            }
        }

        /// <summary>
        /// Checks only that the point shares the span's row (horizontal) or column (vertical); the
        /// distance helpers then test how far along it lies.
        /// </summary>
        private static bool CheckPointOnLine(Vector3 line_segment, Vector2 point, bool is_horizontal)
        {
            return is_horizontal ? line_segment.y == point.y : line_segment.x == point.x;
        }

        private static float GetPointDistanceFromSegmentStart(Vector3 line_segment, Vector2 point, bool is_horizontal)
        {
            return is_horizontal ? Mathf.Abs(line_segment.x - point.x) : Mathf.Abs(line_segment.y - point.y);
        }

        /// <summary>
        /// Index z holds the span's end for both orientations, so only the compared coordinate
        /// changes.
        /// </summary>
        private static float GetPointDistanceFromSegmentEnd(Vector3 line_segment, Vector2 point, bool is_horizontal)
        {
            return is_horizontal ? Mathf.Abs(line_segment.z - point.x) : Mathf.Abs(line_segment.z - point.y);
        }

        /// <summary>
        /// A single tile is a span whose start and end coincide.
        /// </summary>
        private static Vector3 CreateOneTileWallInfo(Vector2 point, bool is_horizontal)
        {
            return is_horizontal ? new Vector3(point.x, point.y, point.x) : new Vector3(point.x, point.y, point.y);
        }

        /// <summary>
        /// Extends a span by an adjacent tile: (3, 5, 6) plus tile (7, 5) gives (3, 5, 7), and plus
        /// tile (2, 5) gives (2, 5, 6).
        /// </summary>
        private static Vector3 MergeTileToWallInfo(Vector3 wall, Vector2 adjacent_tile, bool is_horizontal)
        {
            if (is_horizontal)
            {
                var new_start = Mathf.Min(wall.x, adjacent_tile.x);
                var new_end = Mathf.Max(wall.z, adjacent_tile.x);
                return new Vector3(new_start, adjacent_tile.y, new_end);
            }
            else
            {
                var new_start = Mathf.Min(wall.y, adjacent_tile.y);
                var new_end = Mathf.Max(wall.z, adjacent_tile.y);
                return new Vector3(adjacent_tile.x, new_start, new_end);
            }
        }

        /// <summary>
        /// Joins two spans through the tile between them: (1, 5, 3) and (5, 5, 8) with tile (4, 5)
        /// give (1, 5, 8).
        /// </summary>
        private static Vector3 MergeTileBetweenWalls(Vector3 wall1, Vector3 wall2, Vector2 tile, bool is_horizontal)
        {
            if (is_horizontal)
            {
                var new_start = Mathf.Min(wall1.x, wall2.x);
                var new_end = Mathf.Max(wall1.z, wall2.z);
                return new Vector3(new_start, tile.y, new_end);
            }
            else
            {
                var new_start = Mathf.Min(wall1.y, wall2.y);
                var new_end = Mathf.Max(wall1.z, wall2.z);
                return new Vector3(tile.x, new_start, new_end);
            }
        }

        /// <summary>
        /// Merges one tile into the spans of its row (horizontal) or column (vertical); side walls
        /// use it too, with is_horizontal false. Spans whose start or end lies exactly one tile
        /// away are neighbors. With no neighbors the tile starts a new span, with one it extends
        /// that span, with two it joins them, and more throws.
        /// </summary>
        private void AddToFrontWalls(List<Vector3> front_walls, Vector2 tile_location, bool is_horizontal)
        {
            var neighbor_walls = front_walls.FindAll(wall =>
            {
                if (CheckPointOnLine(wall, tile_location, is_horizontal))
                {
                    var distance_from_start = GetPointDistanceFromSegmentStart(wall, tile_location, is_horizontal);
                    var distance_from_end = GetPointDistanceFromSegmentEnd(wall, tile_location, is_horizontal);
                    return distance_from_start == 1f || distance_from_end == 1f;
                }
                return false;
            });

            if (neighbor_walls.Count == 0)
            {
                Vector3 wall_info = CreateOneTileWallInfo(tile_location, is_horizontal);
                front_walls.Add(wall_info);
            }
            else if (neighbor_walls.Count == 1)
            {
                var neighbor_wall = neighbor_walls[0];
                var wall_info = MergeTileToWallInfo(neighbor_wall, tile_location, is_horizontal);
                // Vector3 is a value type, so Remove drops the first equal span, and the merged
                // span is appended at the end.
                front_walls.Remove(neighbor_wall);
                front_walls.Add(wall_info);
            }
            else if (neighbor_walls.Count == 2)
            {
                var wall1 = neighbor_walls[0];
                var wall2 = neighbor_walls[1];
                var new_wall_info = MergeTileBetweenWalls(wall1, wall2, tile_location, is_horizontal);
                front_walls.Remove(wall1);
                front_walls.Remove(wall2);
                front_walls.Add(new_wall_info);
            }
            else
            {
                throw new Exception("more than 2 near walls!");
            }
        }

        /// <summary>
        /// First, any straight span whose start or end tile is diagonal to this tile gives that end
        /// tile up to a new two-tile diagonal with it. Then the diagonal spans with an endpoint
        /// diagonal to this tile are collected. With none, the method returns false so the caller
        /// makes the tile straight. With one, the span is extended: a tile left of the span becomes
        /// its start, otherwise its end. With two, they are joined, and more throws.
        /// </summary>
        private bool AddToDiagonalWalls(List<Vector3> front_walls, List<Vector4> diagonal_walls, Vector2 tile_location)
        {
            int loop_counter = 0;
            for (; loop_counter < front_walls.Count; loop_counter++)
            {
                var wall = front_walls[loop_counter];
                // Tests the span's start tile (x, y).
                if (CheckTilesDiagonalState(tile_location.x, tile_location.y, wall.x, wall.y))
                {
                    // false means the span was used up and removed, so its end must not be tested.
                    // loop_counter was already stepped back, so the next iteration lands on the
                    // element that shifted into the freed index.
                    if (!MoveTileFromFrontToDiagonal(front_walls, diagonal_walls, tile_location, ref loop_counter, -1))
                    {
                        continue;
                    }
                }

                // Tests the span's end tile (z, y); wall is the copy read before any start
                // removal, and removing the start leaves the end unchanged.
                if (CheckTilesDiagonalState(tile_location.x, tile_location.y, wall.z, wall.y))
                {
                    if (!MoveTileFromFrontToDiagonal(front_walls, diagonal_walls, tile_location, ref loop_counter, 1))
                    {
                        continue;
                    }
                }
            }

            List<Vector4> neighbor_diagonal_walls = diagonal_walls.FindAll(wall =>
            {
                // A diagonal span with equal start and end x has a single endpoint to test.
                if (wall.z == wall.x)
                {
                    return CheckTilesDiagonalState(tile_location.x, tile_location.y, wall.x,wall.y);
                }
                else
                {
                    return CheckTilesDiagonalState(tile_location.x, tile_location.y, wall.x, wall.y) || CheckTilesDiagonalState(tile_location.x, tile_location.y, wall.z, wall.w);
                }
            });

            if (neighbor_diagonal_walls.Count == 0)
            {
                return false;
            }
            else if (neighbor_diagonal_walls.Count == 1)
            {
                var wall = neighbor_diagonal_walls[0];
                Vector4 new_diagonal_wall_info;
                if (tile_location.x < wall.x)
                {
                    new_diagonal_wall_info = new Vector4(tile_location.x, tile_location.y, wall.z, wall.w);
                }
                else
                {
                    new_diagonal_wall_info = new Vector4(wall.x, wall.y, tile_location.x, tile_location.y);
                }
                diagonal_walls.Remove(wall);
                diagonal_walls.Add(new_diagonal_wall_info);
                return true;
            }
            else if (neighbor_diagonal_walls.Count == 2)
            {
                // Two neighbors: the one with the smaller start x supplies the new start, the
                // other the new end.
                Vector4 new_diagonal_wall_info;
                if (neighbor_diagonal_walls[0].x < neighbor_diagonal_walls[1].x)
                {
                    new_diagonal_wall_info = new Vector4(neighbor_diagonal_walls[0].x, neighbor_diagonal_walls[0].y, neighbor_diagonal_walls[1].z, neighbor_diagonal_walls[1].w);
                }
                else
                {
                    new_diagonal_wall_info = new Vector4(neighbor_diagonal_walls[1].x, neighbor_diagonal_walls[1].y, neighbor_diagonal_walls[0].z, neighbor_diagonal_walls[0].w);
                }
                diagonal_walls.Remove(neighbor_diagonal_walls[0]);
                diagonal_walls.Remove(neighbor_diagonal_walls[1]);
                diagonal_walls.Add(new_diagonal_wall_info);
                return true;
            }
            else
            {
                throw new Exception("more than 2 near walls! tile location: " + tile_location + " possible diagonal walls: " + neighbor_diagonal_walls.GetLogReport());
            }
        }

        /// <summary>
        /// Orders the endpoints by x so the same segment always gives the same key: (6, 4, 5, 3)
        /// and (5, 3, 6, 4) both become (5, 3, 6, 4).
        /// </summary>
        private static Vector4 CreateDiagonalWallInfo(float x0, float y0, float x1, float y1)
        {
            if (x0 < x1)
            {
                return new Vector4(x0, y0, x1, y1);
            }
            else
            {
                return new Vector4(x1, y1, x0, y0);
            }
        }

        /// <summary>
        /// Takes the start tile (front_wall_remove_direction -1) or the end tile (+1) off the span
        /// at loop_counter and records it, with tile_location, as a new diagonal. A one-tile span
        /// is removed and loop_counter decremented to match the shifted list; a longer span is
        /// replaced in place, keeping its index. Returns whether the span still has tiles.
        /// </summary>
        private bool MoveTileFromFrontToDiagonal(List<Vector3> front_walls, List<Vector4> diagonal_walls, Vector2 tile_location, ref int loop_counter, int front_wall_remove_direction)
        {
            float removed_x, removed_y;
            bool any_tile_left;

            var wall = front_walls[loop_counter];
            var result = RemoveTileFromFrontWall(front_wall_remove_direction, ref wall, out removed_x, out removed_y);
            if (result)
            {
                front_walls.RemoveAt(loop_counter);
                loop_counter -= 1;
                any_tile_left = false;
            }
            else
            {
                any_tile_left = true;
                front_walls.RemoveAt(loop_counter);
                front_walls.Insert(loop_counter, wall);
            }
            
            diagonal_walls.Add(CreateDiagonalWallInfo(tile_location.x, tile_location.y, removed_x, removed_y));
            return any_tile_left;
        }

        /// <summary>
        /// For (3, 5, 6) with remove_direction 1 it reports (6, 5) and leaves (3, 5, 5). A one-tile
        /// span reports its own tile, stays unchanged and returns true, so the caller removes it.
        /// </summary>
        private bool RemoveTileFromFrontWall(int remove_direction, ref Vector3 front_wall, out float removed_x, out float removed_y)
        {
            removed_y = front_wall.y;
            if (front_wall.x == front_wall.z)
            {
                removed_x = front_wall.x;
                return true;
            }
            else
            {
                if (remove_direction > 0)
                {
                    removed_x = front_wall.z;
                    front_wall.z--;
                }
                else
                {
                    removed_x = front_wall.x;
                    front_wall.x++;
                }
                return false;
            }
        }

        /// <summary>
        /// True when the tiles differ by exactly one in both x and y: (3, 4) and (4, 5) give 1 * 1
        /// = 1, (3, 4) and (5, 5) give 2, and tiles in the same row give 0.
        /// </summary>
        private bool CheckTilesDiagonalState(float x0, float y0, float x1, float y1)
        {
            var dx = x1 - x0;
            var dy = y1 - y0;
            return Mathf.Abs(dx * dy) == 1f;
        }

        private void HandleGroundProps()
        {
            // Uses the same EnvironmentUtility helper and ground filter as the ground splats, with
            // the prop settings and choices.
            int prop_count = EnvironmentUtility.HandleSplatsInTileContainers(ground_prop_range_, min_not_ground_proped_tiles_count_, tile => tile.CheckTilePhysicEnum(TilePhysicEnum.Ground, false), ground_props_);
            IncreasePartsCount(kGroundProp, prop_count);
        }

        private void HandleAmbientLight()
        {
            EnvironmentUtility.AddAmbientLight(ambient_light_color_, ambient_light_intensity_);
        }

        /// <summary>
        /// The down fog layer is added before the top one.
        /// </summary>
        private void HandleFog()
        {
            EnvironmentUtility.AddFogLayer(down_fog_);

            EnvironmentUtility.AddFogLayer(top_fog_);
        }

        /// <summary>
        /// Skipped when no prefab is assigned. The instance is parented at the matrix origin before
        /// its PlayerFootStepParticleManager is initialized.
        /// </summary>
        private void HandlePlayerFootStepParticleManager()
        {
            if (player_foot_step_manager_prefab_ != null)
            {
                var player_foot_step_particle_manager_object = player_foot_step_manager_prefab_.AcquireInstance();
                player_foot_step_particle_manager_object.transform.SetParent(Matrix.sSinglton.transform);
                player_foot_step_particle_manager_object.transform.localPosition = Vector2.zero;

                var player_foot_step_manager = player_foot_step_particle_manager_object.GetComponent<PlayerFootStepParticleManager>();
                player_foot_step_manager.Initialize();
            }
        }

        /// <summary>
        /// All roof objects share one root under the matrix, and they can only land on tile
        /// locations that HandleRoofs gave a roof sprite.
        /// </summary>
        private void HandleRoofObjects(List<Vector2> roof_tiles)
        {
            GameObject roof_objects_root_object = new GameObject("Roof objects");
            roof_objects_root_object.transform.SetParent(Matrix.sSinglton.transform);

            int roof_object_count = EnvironmentUtility.SpawnPrefabsInTiles(roof_objects_root_object.transform, roof_tiles, roof_objects_prefabs_, roof_objects_min_not_used_tiles_count_);
            IncreasePartsCount(kRoofObjects, roof_object_count);
        }

        /// <summary>
        /// Serialized settings for one kind of wall roof splat. max_size_ and required_area_ feed
        /// Distribution as the reserved end space and the spacing. on_line_random_range_ is the
        /// along-wall jitter in world units, and distance_from_line_random_range_ the offset away
        /// from the wall line.
        /// </summary>
        [Serializable]
        private class WallRoofSplatParameters
        {
            [SerializeField]
            public float max_size_;
            [SerializeField]
            public float required_area_;
            [SerializeField]
            public RangeValue on_line_random_range_;
            [SerializeField]
            public RangeValue distance_from_line_random_range_;
            [SerializeField]
            [PairPropertyDrawer(1, 0.6f)]
            private List<SpriteProbabilityPair> splats_;
            [SerializeField]
            private Material material_;

            /// <summary>
            /// Weighted pick over splats_ with a predicate that accepts every entry.
            /// </summary>
            public Sprite GetRandomSplat()
            {
                var index = RandomUtility.GetRandomItemWithChance<Sprite, SpriteProbabilityPair>(splats_, sprite => { return true; });
                return splats_[index].pPair1;
            }

            public Material pMaterial { get { return material_; } }
        }
    }
}
