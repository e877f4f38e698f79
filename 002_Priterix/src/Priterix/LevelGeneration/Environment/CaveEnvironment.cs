/*
 * Builds the cave look of a generated level from designer-set sprite lists, ranges and
 * probabilities. The loader first calls InitializeEnvironment, which sums the splat weights. It
 * then calls InitializeTile once per loaded tile, which adds ground, front, back and side wall
 * visuals based on the tile type and its neighbours in the shared Matrix tile map.
 * FinalizeEnvironment then works across the whole map to place fillers, light stands, ambient
 * light, ground splats, fog and the player footstep particle manager.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;

using Priterix.Castle;
using Priterix.GameManager;
using Priterix.MaterialsAndShaders;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Utilities;

using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Fog;



namespace Priterix.LevelGeneration.Environment
{
    /// <summary>
    /// Cave variant of EnvironmentBase. It reads Matrix.sSinglton and CargoComponent.sSingleton, so
    /// both must exist before any of its hooks run.
    /// </summary>
    public class CaveEnvironment : EnvironmentBase
    {
        [SerializeField]
        private List<Sprite> ground_sprites_;

        [SerializeField]
        private List<Sprite> front_wall_sprites_;
        /// <summary>
        /// One of two ranges for a front wall's vertical offset; each wall picks this range or the
        /// high one with equal odds.
        /// </summary>
        [SerializeField]
        private RangeValue front_wall_y_low_random_range_;
        [SerializeField]
        private RangeValue front_wall_y_high_random_range_;

        [SerializeField]
        private List<Sprite> back_wall_sprites_;
        [SerializeField]
        private RangeValue back_wall_y_low_random_range_;
        [SerializeField]
        private RangeValue back_wall_y_high_random_range_;

        [SerializeField]
        private List<Sprite> side_wall_sprites_;
        /// <summary>
        /// One of two ranges for a side wall's horizontal offset; each side wall picks this range
        /// or the high one with equal odds.
        /// </summary>
        [SerializeField]
        private RangeValue side_wall_x_low_random_range_;
        [SerializeField]
        private RangeValue side_wall_x_high_random_range_;

        [SerializeField]
        private Sprite wall_shadow_sprite_;

        [SerializeField]
        private List<Sprite> filler_sprites_;
        /// <summary>
        /// Compared with UnityEngine.Random.value using &lt;=, so 0 still allows a filler on an
        /// exact 0 roll, and 1 or more always passes.
        /// </summary>
        [SerializeField]
        private float filler_probability_;
        [SerializeField]
        private RangeValue filler_x_random_range_;
        [SerializeField]
        private RangeValue filler_y_random_range_;

        [SerializeField]
        private TagPointAsset light_stand_spawn_tag_;
        [SerializeField]
        private PrefabHandle light_stand_prefab_;

        [SerializeField]
        private Color ambient_light_color_;
        [SerializeField]
        private float ambient_light_intensity_;

        [SerializeField, PairPropertyDrawer(1, 0.6f)]
        private List<PrefabHandleProbabilityPair> ground_splats_;
        /// <summary>
        /// Sum of the pPair2 weights in ground_splats_, recomputed by InitializeEnvironment.
        /// </summary>
        private float ground_splats_probability_value_sum_;
        [SerializeField]
        private int ground_splat_range_;
        [SerializeField]
        private int min_not_ground_splated_tiles_count_;

        [SerializeField]
        private float wall_splat_probability_;
        [SerializeField, PairPropertyDrawer(1, 0.6f)]
        private List<SpriteProbabilityPair> wall_splats_;
        /// <summary>
        /// Sum of the pPair2 weights in wall_splats_, which AddWallSplatToFrontWall uses as the
        /// upper bound of its roll; it stays 0 until InitializeEnvironment runs.
        /// </summary>
        private float wall_splats_probability_value_sum_;

        [SerializeField]
        private FogParameters down_fog_;
        [SerializeField]
        private FogParameters top_fog_;

        [SerializeField]
        private PrefabHandle player_foot_step_manager_prefab_;



        /// <summary>
        /// These four indices start at -1 and are passed by reference to
        /// RandomUtility.GetRandomItem, so each sprite list keeps its own record of the previous
        /// pick across calls.
        /// </summary>
        private int last_selected_front_wall_index_ = -1;
        private int last_selected_back_wall_index_ = -1;
        private int last_selected_side_wall_index_ = -1;
        private int last_selected_filler_index_ = -1;



        #region EnvironmentBase
        // Use this for initialization
        public override void InitializeEnvironment()
        {
            // Must run before any tile is initialized, because front walls may roll a wall splat
            // against the sum computed here.
            CalculateGroundSplatsProbabilityValueSum();
            CalculateWallSplatsProbabilityValueSum();
        }

        /// <summary>
        /// Works only on Ground, Wall and Roof tiles. Neighbours are read at x + 1, x - 1 and y + 1
        /// straight from the Matrix tile map, so a side or back wall appears only where this tile
        /// borders a Ground tile.
        /// </summary>
        public override void InitializeTile(Tile tile, TileComponent tile_component, int x, int y)
        {
            TileTypeEnum tile_type = tile.GetTileTypeEnum();
            if (tile_type == TileTypeEnum.Ground)
            {
                EnvironmentUtility.AddGroundVisual(ground_sprites_, tile_component, true, true);
            }
            else if (tile_type == TileTypeEnum.Wall)
            {
                // A wall tile also gets a ground visual under it, with a different first flag than
                // a plain ground tile.
                EnvironmentUtility.AddGroundVisual(ground_sprites_, tile_component, false, true);

                AddFrontWallVisual(tile_component);

                // A Ground neighbour at x + 1 gets a side wall facing direction 1; one at x - 1
                // gets direction -1. A wall with Ground on both sides gets two side walls.
                TileTypeEnum i_1_tile_type = Matrix.sSinglton.pTileMap[x + 1][y].GetTileTypeEnum();
                if (i_1_tile_type == TileTypeEnum.Ground)
                {
                    AddSideWallVisual(tile_component, 1);
                }

                TileTypeEnum i_minus_1_tile_type = Matrix.sSinglton.pTileMap[x - 1][y].GetTileTypeEnum();
                if (i_minus_1_tile_type == TileTypeEnum.Ground)
                {
                    AddSideWallVisual(tile_component, -1);
                }
            }
            else if (tile_type == TileTypeEnum.Roof)
            {
                // A roof tile shows a back wall only if the tile at y + 1 is Ground; its side
                // walls follow the same rule as wall tiles.
                TileTypeEnum j_1_tile_type = Matrix.sSinglton.pTileMap[x][y + 1].GetTileTypeEnum();
                if (j_1_tile_type == TileTypeEnum.Ground)
                {
                    AddBackWallVisual(tile_component);
                }

                TileTypeEnum i_1_tile_type = Matrix.sSinglton.pTileMap[x + 1][y].GetTileTypeEnum();
                if (i_1_tile_type == TileTypeEnum.Ground)
                {
                    AddSideWallVisual(tile_component, 1);
                }

                TileTypeEnum i_minus_1_tile_type = Matrix.sSinglton.pTileMap[x - 1][y].GetTileTypeEnum();
                if (i_minus_1_tile_type == TileTypeEnum.Ground)
                {
                    AddSideWallVisual(tile_component, -1);
                }
            }
        }

        /// <summary>
        /// Runs once after every tile is initialized. Fillers and splats depend on tile physics
        /// across the whole map, so they cannot be placed per tile.
        /// </summary>
        public override void FinalizeEnvironment()
        {
            HandleFillers();
            HandleLightObjects();
            HandleAmbientLight();

            // Ground splats go only on tiles whose physic check for Ground passes; the range and
            // minimum unsplatted count come from the serialized fields.
            EnvironmentUtility.HandleSplatsInTileContainers(
                ground_splat_range_, min_not_ground_splated_tiles_count_,
                tile => tile.CheckTilePhysicEnum(TilePhysicEnum.Ground, false), ground_splats_
                );

            HandleFog();

            HandlePlayerFootStepParticleManager();
        }

        public override bool GetIsPlayerLightRequired()
        {
            return true;
        }
        #endregion



        #region EnvironmentStandards
        private Sprite GetRandomFrontWallSprite()
        {
            return RandomUtility.GetRandomItem(front_wall_sprites_, ref last_selected_front_wall_index_);
        }

        private Sprite GetRandomBackWallSprite()
        {
            return RandomUtility.GetRandomItem(back_wall_sprites_, ref last_selected_back_wall_index_);
        }

        private Sprite GetRandomSideWallSprite()
        {
            return RandomUtility.GetRandomItem(side_wall_sprites_, ref last_selected_side_wall_index_);
        }

        private Sprite GetRandomFillerSprite()
        {
            return RandomUtility.GetRandomItem(filler_sprites_, ref last_selected_filler_index_);
        }


        private void AddFrontWallVisual(TileComponent tile_component)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            // A fair coin picks the low or high range first, then a value is drawn from the chosen
            // range. The offset therefore clusters in two bands rather than spreading over one
            // span.
            float y_offset = UnityEngine.Random.value < 0.5f ? front_wall_y_low_random_range_.GetRandomFloat() : front_wall_y_high_random_range_.GetRandomFloat();
            Transform sprite_container = EnvironmentUtility.AddFrontWallVisual(GetRandomFrontWallSprite(), wall_shadow_sprite_, tile_component, true, new Vector2(0.0f, y_offset), true);

            // The circle physic instance is parented to the wall's sprite container, so it moves
            // with the randomly offset visual. It sits 0.5 units above the container's origin.
            GameObject circle_physic_prefab_instance = cargo.pCirclePhysicPrefabHandle.AcquireInstance();
            CirclePhysicComponent circle_physic_component = circle_physic_prefab_instance.GetComponent<CirclePhysicComponent>();
            circle_physic_component.InitializeCircleCollider(1.0f, Vector2.zero);
            circle_physic_prefab_instance.transform.SetParent(sprite_container);
            circle_physic_prefab_instance.transform.localPosition = new Vector2(0.0f, 0.5f);


            // Each front wall independently gets a splat with chance wall_splat_probability_.
            if (RandomUtility.TryChance(wall_splat_probability_))
            {
                AddWallSplatToFrontWall(sprite_container);
            }
        }

        private void AddBackWallVisual(TileComponent tile_component)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            // Uses the same two-band offset choice as front walls, but on the back wall ranges.
            float y_offset = UnityEngine.Random.value < 0.5f ? back_wall_y_low_random_range_.GetRandomFloat() : back_wall_y_high_random_range_.GetRandomFloat();
            EnvironmentUtility.AddBackWallVisual(GetRandomBackWallSprite(), null, tile_component.transform, new Vector2(0.0f, y_offset), true, true);
        }

        private void AddSideWallVisual(TileComponent tile_component, int x_direction)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            float x_offset = UnityEngine.Random.value < 0.5f ? side_wall_x_low_random_range_.GetRandomFloat() : side_wall_x_high_random_range_.GetRandomFloat();
            // Direction comes from InitializeTile: 1 for a Ground tile at x + 1, -1 for one at x -
            // 1.
            Transform sprite_container = EnvironmentUtility.AddSideWallVisual(GetRandomSideWallSprite(), wall_shadow_sprite_, tile_component.transform, x_direction, new Vector2(x_offset, 0.0f), Vector2.zero, false, true, true);

            GameObject circle_physic_prefab_instance = cargo.pCirclePhysicPrefabHandle.AcquireInstance();
            CirclePhysicComponent circle_physic_component = circle_physic_prefab_instance.GetComponent<CirclePhysicComponent>();
            circle_physic_component.InitializeCircleCollider(1.0f, Vector2.zero);
            circle_physic_prefab_instance.transform.SetParent(sprite_container);
            // The collider is placed at local x -0.3 inside the side wall's container.
            circle_physic_prefab_instance.transform.localPosition = new Vector2(-0.3f, 0.0f);
        }

        private void AddFillerVisual(Transform misc_tile_container_transform, Vector2 position)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            // Filler sprite objects are parented to the misc tiles container passed in, not to a
            // room.
            GameObject sprite_object_prefab_instance = cargo.pSpriteObjectPrefabHandle.AcquireInstance("Filler");
            SpriteObjectComponent sprite_object_component = sprite_object_prefab_instance.GetComponent<SpriteObjectComponent>();
            sprite_object_component.InitializeWithDynamicRenderOrder(
                GetRandomFillerSprite(), RenderOrderEnum.DEFAULT_Object3D, false,
                Vector2.zero, Color.white, misc_tile_container_transform,
                position, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitDisabled);
        }


        /// <summary>
        /// Scans every cell of the map and considers only empty (null) cells. A filler is placed
        /// when a 3 by 3 neighbourhood check finds a Ground or Wall physic tile and the probability
        /// roll passes.
        /// </summary>
        private void HandleFillers()
        {
            Matrix matrix = Matrix.sSinglton;

            GameObject misc_tiles_container = matrix.pMiscTilesContainerGameObject;
            Tile[][] tile_map = matrix.pTileMap;
            int map_width = matrix.pMapWidth;
            int map_height = matrix.pMapHeight;


            const int x_beings_around = 3;
            const int y_beings_around = 3;
            for (int i = 0; i < map_width; ++i)
            {
                for (int j = 0; j < map_height; ++j)
                {
                    Tile tile = tile_map[i][j];
                    if (tile == null)
                    {
                        // Because of the && order, the random roll is drawn only for empty cells
                        // that pass the neighbourhood check.
                        if (
                            Architect.CheckBeingAroundTile(i, j, x_beings_around, y_beings_around,
                            neighbor_tile => neighbor_tile.CheckTilePhysicEnum(TilePhysicEnum.Ground, false) || neighbor_tile.CheckTilePhysicEnum(TilePhysicEnum.Wall, false)) &&
                            UnityEngine.Random.value <= filler_probability_
                            )
                        {
                            // The cell indices are converted to a world position through
                            // Architect.LocationToPosition.
                            AddFillerVisual(misc_tiles_container.transform, Architect.LocationToPosition(new Vector2((float)i, (float)j)));
                        }
                    }
                }
            }
        }

        private void HandleLightObjects()
        {
            // Places a light stand on every remaining layout point whose tag is the same asset as
            // light_stand_spawn_tag_.
            Architect.InvokeMethodOnRemainingLayoutPoints(point => point.pTag == light_stand_spawn_tag_, AddLightStand);
        }

        private void AddLightStand(LayoutPointNode point)
        {
            // The point is marked used before anything is placed.
            point.Used();

            Matrix matrix = Matrix.sSinglton;
            // The stand is parented to the room whose ID the point carries. Its world position is
            // then set after parenting, so the room's transform does not shift it.
            RoomComponent room_component = matrix.FindTileContainerByID(point.pTileContainerID);
            Vector2 position = point.pPosition;

            GameObject light_stand_prefab_instance = light_stand_prefab_.AcquireInstance();
            light_stand_prefab_instance.transform.SetParent(room_component.transform);
            light_stand_prefab_instance.transform.position = position;
        }

        private void HandleAmbientLight()
        {
            EnvironmentUtility.AddAmbientLight(ambient_light_color_, ambient_light_intensity_);
        }

        private void CalculateGroundSplatsProbabilityValueSum()
        {
            ground_splats_probability_value_sum_ = 0.0f;
            for (int i = 0; i < ground_splats_.Count; ++i)
            {
                ground_splats_probability_value_sum_ += ground_splats_[i].pPair2;
            }
        }

        private void CalculateWallSplatsProbabilityValueSum()
        {
            wall_splats_probability_value_sum_ = 0.0f;
            for (int i = 0; i < wall_splats_.Count; ++i)
            {
                wall_splats_probability_value_sum_ += wall_splats_[i].pPair2;
            }
        }

        /// <summary>
        /// Weighted pick over wall_splats_: roll in [0, sum], then subtract weights until the
        /// remainder fits. Example with weights 1 and 3 (sum 4) and a roll of 2.5: 2.5 &gt; 1, so
        /// the remainder is 1.5 at index 1; 1.5 &lt;= 3, so the second sprite is chosen.
        /// </summary>
        private void AddWallSplatToFrontWall(Transform wall_visual)
        {
            float rand_probability = UnityEngine.Random.Range(0.0f, wall_splats_probability_value_sum_);

            int rand_handle_index = 0;
            while (rand_probability > wall_splats_[rand_handle_index].pPair2)
            {
                rand_probability -= wall_splats_[rand_handle_index].pPair2;
                ++rand_handle_index;
            }

            Sprite wall_splat_sprite = wall_splats_[rand_handle_index].pPair1;

            EnvironmentUtility.AddFrontWallSplat(wall_splat_sprite, wall_visual);
        }

        /// <summary>
        /// Exposes the lower fog settings that HandleFog adds as a layer.
        /// </summary>
        public FogParameters pDownFog
        {
            get { return down_fog_; }
        }

        public FogParameters pTopFog
        {
            get { return top_fog_; }
        }

        /// <summary>
        /// Adds the lower fog layer first, then the top one.
        /// </summary>
        private void HandleFog()
        {
            EnvironmentUtility.AddFogLayer(down_fog_);
            EnvironmentUtility.AddFogLayer(top_fog_);
        }

        private void HandlePlayerFootStepParticleManager()
        {
            // The footstep manager is optional: nothing is spawned when no prefab handle is
            // assigned. When one is, it is placed at the Matrix origin and initialized.
            if (player_foot_step_manager_prefab_ != null)
            {
                GameObject player_foot_step_manager_instance = player_foot_step_manager_prefab_.AcquireInstance();
                player_foot_step_manager_instance.transform.SetParent(Matrix.sSinglton.transform);
                player_foot_step_manager_instance.transform.localPosition = Vector2.zero;
                player_foot_step_manager_instance.GetComponent<PlayerFootStepParticleManager>().Initialize();
            }
        }
        #endregion
    }
}
