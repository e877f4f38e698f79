/*
 * Callback signature that receives a newly created matrix structure.
 */
using Priterix.LevelGeneration.Environment;

namespace Priterix.LevelGeneration.Parameters {
	public delegate void MatrixStructureCreatedDelegate( MatrixStructure structure );
}
