/*
 * Ordered list of level scenes for one place, with a cursor on the active one that can be
 * advanced, set, reset or read as a scene.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;
using Priterix;
using Priterix.Morta;

namespace Priterix.LevelGeneration
{
	[System.Serializable]
	public class MortaPlaceLevels : IValrarelClonable<MortaPlaceLevels>
	{
		//Properties
		//------------------------------
		public MortaPlacesEnum pPlace { get { return this.place_; } }
		//------------------------------
		public int pActiveLevelIndex { get; private set; }
		//------------------------------
		public SceneData pActiveLevelScene { get { return this.scenes_[this.pActiveLevelIndex]; } }
		//Fields
		//------------------------------
		[SerializeField]
		private MortaPlacesEnum place_;
		//------------------------------
		[SerializeField]
		private List<SceneData> scenes_;

		//Con- and Destructing
		//------------------------------
		public MortaPlaceLevels(MortaPlacesEnum place, List<SceneData> scenes, int active_level_index)
		{
			this.place_ = place;
			// The list is stored as given, so later InsertScene calls also change the caller's
			// list.
			this.scenes_ = scenes;
			this.pActiveLevelIndex = active_level_index;
		}
		//------------------------------
		public MortaPlaceLevels(MortaPlacesEnum place, List<SceneData> scenes) : this(place, scenes, 0)
		{
		}

		//Methods
		//------------------------------
		public bool TryGotoNextLevel()
		{
			return this.TrySetActiveLevel(this.pActiveLevelIndex + 1);
		}
		//------------------------------
		public bool TrySetActiveLevel(int new_active_level_index)
		{
			// Indexes at or past the end return false and leave the cursor unchanged; with 3
			// scenes, 3 fails and 2 succeeds.
			if(new_active_level_index >= this.scenes_.Count)
				return false;
			this.pActiveLevelIndex = new_active_level_index;
			return true;
		}
		//------------------------------
		public void ResetActiveLevel()
		{
			this.pActiveLevelIndex = 0;
		}
		//------------------------------
		public int GetScenesCount()
		{
			return this.scenes_.Count;
		}
		//------------------------------
		public void InsertScene(int index, SceneData scene_data)
		{
			// The active index is not shifted: with [A, B, C] and index 1 active, inserting X at 0
			// makes the active scene A.
			this.scenes_.Insert(index, scene_data);
		}

		//IClonable
		//------------------------------
		public object ObjectClone()
		{
			return this.Clone();
		}
		//------------------------------
		public MortaPlaceLevels Clone()
		{
			// The clone gets its own list holding the same SceneData entries, and keeps the active
			// index.
			List<SceneData> scenes = new List<SceneData>();
			for(int i = 0; i < this.scenes_.Count; ++i)
				scenes.Add(this.scenes_[i]);
			MortaPlaceLevels clone = new MortaPlaceLevels(this.place_, scenes, this.pActiveLevelIndex);
			return clone;
		}
	}
}
