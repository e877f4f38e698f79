/*
 * A callback for changed level area shader data, plus a bool check and an action that each take an
 * x,y position and a discovery value.
 */
using UnityEngine;

namespace Priterix.LevelGeneration {
	public delegate void LevelAreaShaderDataChangedDelegate( LevelAreaShaderData data );
}

namespace Priterix.LevelGeneration.Exploration {
	public delegate bool LevelAreaTextureDiscoveryModifyCheckDelegate( int x, int y, float discovery );
	public delegate void LevelAreaTextureDiscoveryModifyDelegate( int x, int y, float discovery );
}
