/*
 * Callback signatures raised during level matrix generation: when the matrix, pass data, rooms and
 * structure proxies are produced or loaded, when generation fails (with its parameters and trace
 * handle), and for scene setup.
 */
using UnityEngine;

namespace Priterix.LevelGeneration {
	/// <summary>
	/// Predicate over a tile and its x,y position; it returns true when the tile matches.
	/// </summary>
	public delegate bool TileFindPredicate(int x, int y, Tile tile);
	public delegate void MatrixGeneratedDelegate();
	public delegate void MatrixPassDataCollectionGeneratedDelegate( MatrixPassDataCollection data_collection );
	public delegate void MatrixGenerationFailedDelegate( LevelDesignParameters level_design_parameters, LevelTraceHandle trace_handle );
	public delegate void MatrixRoomsCreatedDelegate();
	public delegate void MatrixPassDatasLoadedDelegate();
	public delegate void MatrixStructureProxyCreateDelegate( TileContainersProxyCollection tile_containers_proxy_collection );
	public delegate void MatrixPassLoadedDelegate( MatrixPassDataCollection data_collection );
	public delegate void TileContainerDiscoveryStateChangeDelegate( RoomComponent tile_container );
	public delegate void SceneSetupDelegate();
}
