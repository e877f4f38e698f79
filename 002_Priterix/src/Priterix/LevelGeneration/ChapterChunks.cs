/*
 * Pairs a list of places with the chunk assets usable there, so RoomStructureGenerator can pick
 * the chunk set for a place by finding the first pair whose place list contains it.
 */
using System.Collections.Generic;
using UnityEngine;

using Priterix.Morta;


namespace Priterix.LevelGeneration
{
	[System.Serializable]
	public class ChapterChunks
	{
		[SerializeField]
		private List< MortaPlacesEnum > places_;
		[SerializeField]
		private List< ChunkAsset > chunks_;

		public ChapterChunks( List< MortaPlacesEnum > places, List< ChunkAsset > chunks )
		{
			this.places_ = places;
			this.chunks_ = chunks;
		}

		public List< MortaPlacesEnum > pPlaces
		{
			get
			{
				return this.places_;
			}
		}

		public List< ChunkAsset > pChunks
		{
			get
			{
				return this.chunks_;
			}
		}
	}
}
