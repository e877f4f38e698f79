/*
 * Contract for objects that are handed a Chunk to update with.
 */
using UnityEngine;
using Valrarel;

namespace Priterix.LevelGeneration {
	public interface IChunkUpdate {
		void UpdatingChunk( Chunk chunk );
	}
}
