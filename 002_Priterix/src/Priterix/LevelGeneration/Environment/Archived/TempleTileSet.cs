/*
 * Chooses the decoration pieces for each temple tile from its neighbours in the shared tile grid.
 * InitializeTile reads the tile's type and the global Matrix grid, then dispatches by type. Walls
 * get edge checks, then shadows cast downward and to the right. Roofs get top, side and bottom
 * edge checks plus a shadow to the right. Ground gets a single sprite object. Every decorating
 * helper acquires a pooled instance and derives an orientation from a horizontal sign i (+1 right
 * neighbour, -1 left) and a vertical code j. The grid must already be filled, since neighbours are
 * read directly from Matrix.sSinglton.pTileMap.
 */
using System;
using System.Collections.Generic;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Castle;
using Priterix.MaterialsAndShaders;

namespace Priterix.LevelGeneration.Environment.Archived
{
    [Serializable]
    public class TempleTileSet : EnvironmentBase
    {
        /// <summary>
        /// Source for the random ground pick in GetRandomTileSprite and HandleGroundTile; it must
        /// be non-empty, because indexing with Range(0, 0) gives index 0 and throws.
        /// </summary>
        [SerializeField]
        private List<Sprite> ground_sprites_;
        [SerializeField]
        private List<Sprite> wall_sprites_;
        [SerializeField]
        private Sprite roof_sprite_;
        [SerializeField]
        private Sprite wall_shadow_side_;
        [SerializeField]
        private Sprite wall_shadow_single_;
        [SerializeField]
        private Sprite wall_shadow_middle_;
        /// <summary>
        /// Each edge and corner list below is sampled by its matching GetRandom* picker, so an
        /// empty list throws as soon as a neighbour pattern needs a piece from it.
        /// </summary>
        [SerializeField]
        private List<Sprite> roof_down_edge_sprites_;
        [SerializeField]
        private List<Sprite> roof_down_edge_normal_corner_sprites_;
        [SerializeField]
        private List<Sprite> roof_down_edge_special_corner_sprites_;
        [SerializeField]
        private List<Sprite> roof_down_edge_side_sprites_;
        [SerializeField]
        private List<Sprite> roof_top_edge_sprites_;
        [SerializeField]
        private List<Sprite> roof_top_edge_normal_corner_sprites_;
        [SerializeField]
        private List<Sprite> roof_top_edge_special_corner_sprites_;
        [SerializeField]
        private List<Sprite> roof_side_edge_sprites_;
        /// <summary>
        /// Every edge and corner piece is acquired from this handle, while shadows and whole-tile
        /// sprites use the cargo component's sprite object handle instead.
        /// </summary>
        [SerializeField]
        private PrefabHandle roof_edge_prefab_handle_;

        /// <summary>
        /// Unity's integer Random.Range excludes its maximum, so a list of 3 yields index 0, 1 or
        /// 2. Roof always returns its single sprite, and any other type throws.
        /// </summary>
        private Sprite GetRandomTileSprite(TileTypeEnum asset_enum)
        {
            switch (asset_enum)
            {
                case TileTypeEnum.Ground:
                    return ground_sprites_[UnityEngine.Random.Range(0, ground_sprites_.Count)];
                case TileTypeEnum.Wall:
                    return wall_sprites_[UnityEngine.Random.Range(0, wall_sprites_.Count)];
                case TileTypeEnum.Roof:
                    return roof_sprite_;
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Each picker returns a uniformly random entry of its list with the same exclusive upper
        /// bound; only the down normal/special corner, top normal/special corner, down edge and
        /// down edge side pickers are called in this class.
        /// </summary>
        private Sprite GetRandomRoofDownEdgeSprite() { return roof_down_edge_sprites_[UnityEngine.Random.Range(0, roof_down_edge_sprites_.Count)]; }
        private Sprite GetRandomRoofDownEdgeNormalCornerSprite() { return roof_down_edge_normal_corner_sprites_[UnityEngine.Random.Range(0, roof_down_edge_normal_corner_sprites_.Count)]; }
        private Sprite GetRandomRoofDownEdgeSpecialCornerSprite() { return roof_down_edge_special_corner_sprites_[UnityEngine.Random.Range(0, roof_down_edge_special_corner_sprites_.Count)]; }
        private Sprite GetRandomRoofDownEdgeSideSprite() { return roof_down_edge_side_sprites_[UnityEngine.Random.Range(0, roof_down_edge_side_sprites_.Count)]; }
        private Sprite GetRandomRoofTopEdgeSprite() { return roof_top_edge_sprites_[UnityEngine.Random.Range(0, roof_top_edge_sprites_.Count)]; }
        private Sprite GetRandomRoofTopEdgeNormalCornerSprite() { return roof_top_edge_normal_corner_sprites_[UnityEngine.Random.Range(0, roof_top_edge_normal_corner_sprites_.Count)]; }
        private Sprite GetRandomRoofTopEdgeSpecialCornerSprite() { return roof_top_edge_special_corner_sprites_[UnityEngine.Random.Range(0, roof_top_edge_special_corner_sprites_.Count)]; }
        private Sprite GetRandomRoofSideEdgeSprite() { return roof_side_edge_sprites_[UnityEngine.Random.Range(0, roof_side_edge_sprites_.Count)]; }

        public override void InitializeEnvironment() { }

        /// <summary>
        /// Reads the CargoComponent and Matrix singletons once and passes them to the helpers.
        /// Types other than Wall, Roof and Ground get no decoration.
        /// </summary>
        public override void InitializeTile(Tile tile, TileComponent tile_component, int x, int y)
        {
            CargoComponent cargo = CargoComponent.sSingleton;
            
            Tile[][] map = Matrix.sSinglton.pTileMap;

            TileTypeEnum tile_type_enum = tile.GetTileTypeEnum();

            if (tile_type_enum == global::Priterix.LevelGeneration.Environment.TileTypeEnum.Wall)
            {
                HandleWallEdges(tile_component, Matrix.sSinglton, x, y);
                // Two shadow directions, (0,-1) below and (1,0) to the right; each adds a shadow
                // only when that neighbour's physics type is Ground.
                HandleWallShadow(cargo, tile_component, map, x, y, new Vector2(0, -1));
                HandleWallShadow(cargo, tile_component, map, x, y, new Vector2( 1, 0));


                HandleWallTile(tile_component);
            }
            else if (tile_type_enum == global::Priterix.LevelGeneration.Environment.TileTypeEnum.Roof)
            {
                HandleRoofTopEdges(tile_component, Matrix.sSinglton, x, y);
                HandleRoofSidesEdges(cargo, tile_component, Matrix.sSinglton, x, y);
                HandleRoofDownEdges(tile_component, Matrix.sSinglton, x, y);
                // A roof casts only the rightward shadow, after its top, side and bottom edges are
                // resolved.
                HandleWallShadow(cargo, tile_component, map, x, y, new Vector2(1, 0));

                HandleRoofTile(tile_component);
            }
            else if (tile_type_enum == global::Priterix.LevelGeneration.Environment.TileTypeEnum.Ground)
            {
                HandleGroundTile(tile_component);
            }
        }
        public override void FinalizeEnvironment() { }

        /// <summary>
        /// Looks up the neighbour in shadow_direction and, if it has Ground physics, picks a shadow
        /// sprite by testing the two tiles flanking the shadow. For (0,-1): angle = Atan2(-1, 0) =
        /// -π/2, the perpendicular angle is -π and side_direction is about (-1, 0), with the
        /// rotation 0°. For (1,0): angle 0, side about (0, -1), rotation (0 + π/2) in degrees =
        /// 90°.
        /// </summary>
        protected void HandleWallShadow(CargoComponent cargo, TileComponent tile_component, Tile[][] map, int x, int y, Vector2 shadow_direction)
        {
            Tile shadow_tile = map.FindTile(x + (int)shadow_direction.x, y + (int)shadow_direction.y);

            if (shadow_tile.CheckTilePhysicEnum(TilePhysicEnum.Ground))
            {
                float shadow_angle = Mathf.Atan2(shadow_direction.y, shadow_direction.x);

                float shadow_direction_angle90 = shadow_angle - (Mathf.PI * 0.5f);

                // Cos and Sin leave tiny float residues such as 8.7e-8 instead of 0, but the (int)
                // casts in IsWallShadowOpenFromSide truncate toward zero, so those components
                // become exactly 0.
                Vector2 side_direction = new Vector2(Mathf.Cos(shadow_direction_angle90), Mathf.Sin(shadow_direction_angle90));

                float shadow_rotation = (shadow_angle - Mathf.Atan2(-1, 0)) * Mathf.Rad2Deg;

                // Left is the negated side vector; for a downward shadow the left test looks at
                // x+1 and the right test at x-1.
                var open_from_left = IsWallShadowOpenFromSide(map, x, y, -side_direction, shadow_direction);
                var open_from_right = IsWallShadowOpenFromSide(map, x, y, side_direction, shadow_direction);

                // Both sides open gives the middle sprite; one side gives the side sprite,
                // mirrored only when the right is open; neither gives the single sprite.
                if (open_from_right && open_from_left)
                {
                    AddWallShadow(cargo, tile_component, shadow_direction, wall_shadow_middle_, false, shadow_rotation);
                }
                else if (open_from_right)
                {
                    AddWallShadow(cargo, tile_component, shadow_direction, wall_shadow_side_, true, shadow_rotation);
                }
                else if (open_from_left)
                {
                    AddWallShadow(cargo, tile_component, shadow_direction, wall_shadow_side_, false, shadow_rotation);
                }
                else
                {
                    AddWallShadow(cargo, tile_component, shadow_direction, wall_shadow_single_, false, shadow_rotation);
                }
            }
        }

        /// <summary>
        /// Reports true when either the diagonal tile (side plus shadow offset) or the side tile
        /// itself passes the Wall physics check. The diagonal is tested first, and the first match
        /// returns.
        /// </summary>
        protected static bool IsWallShadowOpenFromSide(Tile[][] map, int x, int y, Vector2 side_direction, Vector2 shadow_direction)
        {
            Tile side_tile = map.FindTile(x + (int)side_direction.x, y + (int)side_direction.y);
            Tile side_shadow_tile = map.FindTile(x + (int)(side_direction.x + shadow_direction.x), y + (int)(side_direction.y + shadow_direction.y));

            if (side_shadow_tile.CheckTilePhysicEnum(TilePhysicEnum.Wall, true)) { return true; }
            else if (side_tile.CheckTilePhysicEnum(TilePhysicEnum.Wall, true)) { return true; }

            return false;
        }

        /// <summary>
        /// Takes a pooled sprite object and derives its placement. The offset is twice the shadow
        /// direction, e.g. (0,-2) for a downward shadow.
        /// </summary>
        private void AddWallShadow(CargoComponent cargo, TileComponent tile_component, Vector2 shadow_direction, Sprite shadow_sprite, bool mirror, float rotation)
        {
            GameObject instance = ObjectPool.sSingleton.AcquireInstance(cargo.pSpriteObjectPrefabHandle, false);
            
            Vector2 center = shadow_direction * 2f;
            // Mirroring turns 180° about Y and negates the Z angle, so a 90° rightward shadow
            // becomes -90° on the flipped sprite.
            Quaternion rotationQ = Quaternion.Euler(0f, mirror ? 180f : 0f, mirror ? -rotation : rotation);
        }

        private void HandleRoofSidesEdges(CargoComponent cargo, TileComponent tile_component, Matrix matrix, int x, int y)
        {
            HandleRoofSideEdges(cargo, tile_component, matrix, x, y, 1);
            HandleRoofSideEdges(cargo, tile_component, matrix, x, y, -1);
        }
        /// <summary>
        /// i selects the left or right neighbour column. Indexing pTileMap directly requires x+i
        /// and y-1 to lie inside the grid, or the jagged array throws. A neighbour that is neither
        /// Nothing nor Roof gets an upper side piece (j = 1).
        /// </summary>
        private void HandleRoofSideEdges(CargoComponent cargo, TileComponent tile_component, Matrix matrix, int x, int y, int i)
        {
            TileTypeEnum roof_side = matrix.pTileMap[x + i][y].GetTileTypeEnum();

            if (roof_side != TileTypeEnum.Nothing && roof_side != TileTypeEnum.Roof)
            {
                AddRoofSideEdge(tile_component, i, 1);

                // A second, lower side piece (j = -1) is added only when neither the tile below
                // nor the diagonal below on that side is a Wall.
                TileTypeEnum tile_down = matrix.pTileMap[x][y - 1].GetTileTypeEnum();
                var has_floor_tile_down = tile_down == TileTypeEnum.Wall;

                TileTypeEnum side_tile_down = matrix.pTileMap[x + i][y - 1].GetTileTypeEnum();
                bool has_floor_tile_side_down = side_tile_down == TileTypeEnum.Wall;

                if (!has_floor_tile_down && !has_floor_tile_side_down)
                {
                    AddRoofSideEdge(tile_component, i, -1);
                }
            }
        }
        /// <summary>
        /// Rotation depends only on i: +90° for the right side, -90° for the left; j is not read.
        /// </summary>
        private void AddRoofSideEdge(TileComponent tile_component, int i, int j)
        {
            GameObject instance = ObjectPool.sSingleton.AcquireInstance(roof_edge_prefab_handle_, false);

            Quaternion rotation = Quaternion.Euler(0f, 0f, i > 0 ? 90f : -90f);
        }

        private void HandleRoofDownEdges(TileComponent tile_component, Matrix matrix, int x, int y)
        {
            HandleRoofDownEdge(tile_component, matrix, x, y, 1);
            HandleRoofDownEdge(tile_component, matrix, x, y, -1);
        }

        /// <summary>
        /// Tile below is Wall: a Nothing or Roof side neighbour gets a straight bottom edge, and a
        /// solid side with a non-gap diagonal below gets a normal corner. Tile below is Nothing or
        /// Roof: a gap to the side with a Wall diagonal below gets a special corner. A Ground tile
        /// below adds nothing.
        /// </summary>
        private void HandleRoofDownEdge(TileComponent tile_component, Matrix matrix, int x, int y, int i)
        {
            TileTypeEnum tile_down = matrix.pTileMap[x][y - 1].GetTileTypeEnum();

            // True exactly when the tile below is Wall, since the Nothing test cannot fail once
            // the type is Wall.
            bool has_floor_tile_down = tile_down != TileTypeEnum.Nothing && tile_down == TileTypeEnum.Wall;

            if (has_floor_tile_down) // V wall bottom edges
            {
                TileTypeEnum tile_side = matrix.pTileMap[x + i][y].GetTileTypeEnum();

                bool is_gap_tile_side = tile_side == TileTypeEnum.Nothing || tile_side == TileTypeEnum.Roof;

                if (is_gap_tile_side) // Two V wall bottom edges face to face with a gap. Ex.  Exterior wall
                {
                    AddRoofDownEdge(tile_component, i);
                }
                else // Ret and R - V wall bottom edge
                {
                    TileTypeEnum side_tile_down = matrix.pTileMap[x + i][y - 1].GetTileTypeEnum();

                    bool is_gap_tile_side_down = side_tile_down == TileTypeEnum.Nothing || side_tile_down == TileTypeEnum.Roof;

                    if (!is_gap_tile_side_down)
                    {
                        // -1 marks a bottom corner for the rotation table in
                        // AddRoofNormalCornerEdge.
                        AddRoofNormalCornerEdge(tile_component, GetRandomRoofDownEdgeNormalCornerSprite(), i, -1);
                    }
                }
            }
            else // Normal R - Nothing bottom edge
            {
                bool is_gap_tile_down = tile_down == TileTypeEnum.Nothing || tile_down == TileTypeEnum.Roof;

                if (is_gap_tile_down)
                {
                    TileTypeEnum tile_side = matrix.pTileMap[x + i][y].GetTileTypeEnum();

                    bool is_gap_tile_side = tile_side == TileTypeEnum.Nothing || tile_side == TileTypeEnum.Roof;

                    TileTypeEnum side_tile_down = matrix.pTileMap[x + i][y - 1].GetTileTypeEnum();

                    bool has_floor_tile_side_down = side_tile_down != TileTypeEnum.Nothing && side_tile_down == TileTypeEnum.Wall;

                    if (is_gap_tile_side && has_floor_tile_side_down) // Special V wall edge - fill empty space for across tiles.
                    {
                        AddRoofSpecialCornerEdge(tile_component, GetRandomRoofDownEdgeSpecialCornerSprite(), i, -1);
                    }
                }
            }
        }

        private void AddRoofDownEdge(TileComponent tile_component, int i)
        {
           GameObject instance = ObjectPool.sSingleton.AcquireInstance(roof_edge_prefab_handle_, false);
        }

        private void HandleRoofTopEdges(TileComponent tile_component, Matrix matrix, int x, int y)
        {
            HandleRoofTopEdge(tile_component, matrix, x, y, 1);
            HandleRoofTopEdge(tile_component, matrix, x, y, -1);
        }

        /// <summary>
        /// Mirrors HandleRoofDownEdge upward: the tile at y+1 must be Ground instead of Wall, side
        /// diagonals are read at y+1, and corners are tagged with j = 3.
        /// </summary>
        private void HandleRoofTopEdge(TileComponent tile_component, Matrix matrix, int x, int y, int i)
        {
            TileTypeEnum tile_top = matrix.pTileMap[x][y + 1].GetTileTypeEnum();

            bool has_floor_tile_top = tile_top != TileTypeEnum.Nothing && tile_top == TileTypeEnum.Ground;

            if (has_floor_tile_top) // Wall top edges
            {
                TileTypeEnum tile_side = matrix.pTileMap[x + i][y].GetTileTypeEnum();

                bool is_gap_tile_side = tile_side == TileTypeEnum.Nothing || tile_side == TileTypeEnum.Roof;

                if (is_gap_tile_side) // Two wall top edges face to face with a gap.
                {
                    AddRoofTopEdge(tile_component, i);
                }
                else
                {
                    TileTypeEnum side_top_tile = matrix.pTileMap[x + i][y + 1].GetTileTypeEnum();

                    bool is_gap_tile_side_top = side_top_tile == TileTypeEnum.Nothing || side_top_tile == TileTypeEnum.Roof;

                    if (!is_gap_tile_side_top)
                    {
                        // The vertical code 3 is positive, so the rotation tables treat it like
                        // any top corner.
                        AddRoofNormalCornerEdge(tile_component, GetRandomRoofTopEdgeNormalCornerSprite(), i, 3);
                    }
                }
            }
            else //Normal top wall edge
            {
                bool is_gap_tile_top = tile_top == TileTypeEnum.Nothing || tile_top == TileTypeEnum.Roof;

                if (is_gap_tile_top) // it is top wall inside 
                {
                    TileTypeEnum tile_side = matrix.pTileMap[x + i][y].GetTileTypeEnum();

                    bool is_gap_tile_side = tile_side == TileTypeEnum.Nothing || tile_side == TileTypeEnum.Roof;

                    TileTypeEnum side_top_tile = matrix.pTileMap[x + i][y + 1].GetTileTypeEnum();

                    bool has_floor_tile_side_top = side_top_tile != TileTypeEnum.Nothing && side_top_tile == TileTypeEnum.Ground;

                    if (is_gap_tile_side && has_floor_tile_side_top) // Special top wall edge - fill empty space for across tiles.
                    {
                        AddRoofSpecialCornerEdge(tile_component, GetRandomRoofTopEdgeSpecialCornerSprite(), i, 3);
                    }
                }
            }
        }

        private void AddRoofTopEdge(TileComponent tile_component, int i)
        {
            GameObject instance = ObjectPool.sSingleton.AcquireInstance(roof_edge_prefab_handle_, false);
        }

        /// <summary>
        /// Treats the top code 3 as -1 before comparing. For example, i = -1 with j = 3 returns
        /// true, i = 1 with j = 3 returns false, and i = 1 with j = 1 returns true.
        /// </summary>
        private bool IsUpEdge(int i, int j)
        {
            if (j == 3)
            {
                j = -1;
            }

            return i == j;
        }

        /// <summary>
        /// Rotation table by signs of i and j. Right-top is Y 180°; right-bottom is Z 180°;
        /// left-top is Y 180° and Z 180°; left-bottom and any zero sign give no rotation.
        /// </summary>
        private void AddRoofNormalCornerEdge(TileComponent tile_component, Sprite sprite, int i, int j)
        {
            GameObject instance = ObjectPool.sSingleton.AcquireInstance(roof_edge_prefab_handle_, false);

            float rotation_y = 0f;
            float rotation_z = 0f;
            if (i > 0)
            {
                if (j > 0)
                {
                    rotation_y = 180f;
                    rotation_z = 0f;
                }
                else if (j < 0)
                {
                    rotation_y = 0f;
                    rotation_z = 180f;
                }
            }
            else if (i < 0)
            {
                if (j > 0)
                {
                    rotation_y = 180;
                    rotation_z = 180f;
                }
                else if (j < 0)
                {
                    rotation_y = 0;
                    rotation_z = 0f;
                }
            }   
        }

        /// <summary>
        /// Same sign dispatch with a different table. Right-top is Y 90°, Z 180°; right-bottom is Y
        /// 180°, Z 180°; left-top is Y 90°; left-bottom is Y 180°; zero signs stay at 0.
        /// </summary>
        private void AddRoofSpecialCornerEdge(TileComponent tile_component, Sprite sprite, int i, int j)
        {
            GameObject instance = ObjectPool.sSingleton.AcquireInstance(roof_edge_prefab_handle_, false);

            float rotation_y = 0f;
            float rotation_z = 0f;

            if (i > 0)
            {
                if (j > 0)
                {
                    rotation_y = 90f;
                    rotation_z = 180f;
                }
                else if (j < 0)
                {
                    rotation_y = 180f;
                    rotation_z = 180f;
                }
            }
            else if (i < 0)
            {
                if (j > 0)
                {
                    rotation_y = 90f;
                    rotation_z = 0f;
                }
                else if (j < 0)
                {
                    rotation_y = 180;
                    rotation_z = 0f;
                }
            }
        }


        /// <summary>
        /// Left side (-1) is handled before right (+1); each reads y+1 and x±1, so the wall must
        /// not sit on the grid's outer row or column.
        /// </summary>
        private void HandleWallEdges(TileComponent tile_component, Matrix matrix, int x, int y)
        {
            HandleWallEdge(tile_component, matrix, x, y, -1);
            HandleWallEdge(tile_component, matrix, x, y, 1);
        }

        /// <summary>
        /// Only a wall with Ground directly above gets edges. The diagonal above on side i decides
        /// the piece: Ground takes a down edge side sprite, Wall or Roof physics takes a down edge
        /// sprite, and Nothing takes none.
        /// </summary>
        private void HandleWallEdge(TileComponent tile_component, Matrix matrix, int x, int y, int i)
        {
            TileTypeEnum tile_up = matrix.pTileMap[x][y + 1].GetTileTypeEnum();
            
            if (tile_up == TileTypeEnum.Ground)
            {
                TileTypeEnum tile_floor_up = matrix.pTileMap[x + i][y + 1].GetTileTypeEnum();

                if (tile_floor_up == TileTypeEnum.Ground)
                {
                    AddWallEdge(tile_component, GetRandomRoofDownEdgeSideSprite(), i);
                }
                else if (tile_floor_up.GetPhysicEnum() == TilePhysicEnum.Wall)
                {
                    AddWallEdge(tile_component, GetRandomRoofDownEdgeSprite(), i);
                }
            }
        }

        /// <summary>
        /// Left-side edges (i &lt; 0) get a 180° rotation, right-side edges 0°.
        /// </summary>
        private void AddWallEdge(TileComponent tile_component, Sprite sprite, int i)
        {
            GameObject instance = ObjectPool.sSingleton.AcquireInstance(roof_edge_prefab_handle_, false);

            float rotation = 0f;

            if (i < 0)
            {
                rotation = 180f;
            }
        }

        /// <summary>
        /// Acquires a "Ground" sprite object and initializes it with a random ground sprite, the
        /// "UnderObjects" string, the UNDER_Ground order, white, the tile's transform, a zero
        /// offset, identity rotation and the lit ground/wall material.
        /// </summary>
        private void HandleGroundTile(TileComponent tile_component)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            GameObject instance = cargo.pSpriteObjectPrefabHandle.AcquireInstance("Ground", false);
            SpriteObjectComponent sprite_object_component = instance.GetComponent<SpriteObjectComponent>();
            sprite_object_component.InitializeWithStaticRenderOrder(ground_sprites_.GetRandomItem(), "UnderObjects", RenderOrderEnum.UNDER_Ground, Color.white, tile_component.transform, Vector2.zero, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitGroundWallPoint);
        }

        private void HandleRoofTile(TileComponent tile_component)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            // Acquires a "Roof" sprite object and fetches its component.
            GameObject instance = cargo.pSpriteObjectPrefabHandle.AcquireInstance("Roof", false);

            SpriteObjectComponent sprite_object_component = instance.GetComponent<SpriteObjectComponent>();
        }

        private void HandleWallTile(TileComponent tile_component)
        {
            CargoComponent cargo = CargoComponent.sSingleton;

            // Acquires a "Wall" sprite object and fetches its component.
            GameObject instance = cargo.pSpriteObjectPrefabHandle.AcquireInstance("Wall", false);

            SpriteObjectComponent sprite_object_component = instance.GetComponent<SpriteObjectComponent>();
        }

        /// <summary>
        /// Calling this always throws NotImplementedException.
        /// </summary>
        public override bool GetIsPlayerLightRequired()
        {
            throw new NotImplementedException();
        }
    }
}
