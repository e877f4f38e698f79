/*
 * ScriptableObject holding an ordered list of places, each with its own levels, plus the index of
 * the active place. Factories create an empty package, a copy of another package, or a package
 * around a given list. Switching the active place resets that place's level progress, and
 * advancing levels is delegated to the active place.
 */
using Valrarel;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Morta;

namespace Priterix.LevelGeneration
{
    public class ScenePackage : ScriptableObject
    {
        [SerializeField]
        private List<MortaPlaceLevels> places_levels_;
        public int pActivePlaceIndex { get; private set; }
        /// <summary>
        /// Needs a non-empty list and a valid index; with the default index 0 it returns the first
        /// place.
        /// </summary>
        public MortaPlaceLevels pActivePlace { get { return places_levels_[pActivePlaceIndex]; } }

        public static ScenePackage CreateScenePackage()
        {
            ScenePackage instance = ScriptableObject.CreateInstance<ScenePackage>();
            instance.InitializeScenePackage(new List<MortaPlaceLevels>());
            return instance;
        }

        public static ScenePackage CreateScenePackage(ScenePackage source)
        {
            ScenePackage instance = ScriptableObject.CreateInstance<ScenePackage>();
            instance.InitializeScenePackage(source);
            return instance;
        }

        /// <summary>
        /// The list is stored by reference, so the caller's later changes to it show up in this
        /// package.
        /// </summary>
        public static ScenePackage CreateScenePackage(List<MortaPlaceLevels> places_levels)
        {
            ScenePackage instance = ScriptableObject.CreateInstance<ScenePackage>();
            instance.InitializeScenePackage(places_levels);
            return instance;
        }

        public void AddPlaceLevels(MortaPlaceLevels place_levels)
        {
            places_levels_.Add(place_levels);
        }

        public void RemovePlace()
        {

        }

        private void InitializeScenePackage(List<MortaPlaceLevels> places_levels)
        {
            places_levels_ = places_levels;
        }

        private void InitializeScenePackage(ScenePackage source)
        {
            // Each place is copied through its Clone, and the source's active index is carried
            // over.
            places_levels_ = new List<MortaPlaceLevels>();
            for (int i = 0; i < source.places_levels_.Count; i++)
            {
                places_levels_.Add(source.places_levels_[i].Clone());
            }
            pActivePlaceIndex = source.pActivePlaceIndex;
        }

        public void SetActivePlace(MortaPlacesEnum morta_place)
        {
            // FindIndex yields -1 when no place matches, and TrySetActivePlace rejects that; the
            // returned bool is ignored, so an absent place leaves the active place unchanged.
            var place_index = places_levels_.FindIndex(delegate (MortaPlaceLevels place)
            {
                return place.pPlace == morta_place;
            });

            TrySetActivePlace(place_index);
        }

        public bool TrySetActivePlace(int place_index)
        {
            if (place_index < 0 || place_index >= places_levels_.Count)
                return false;

            pActivePlaceIndex = place_index;
            // Every successful switch, even to the current index, resets the chosen place's active
            // level.
            pActivePlace.ResetActiveLevel();

            return true;
        }

        /// <summary>
        /// Returns false when the active place cannot advance; otherwise that place has moved to
        /// its next level.
        /// </summary>
        public bool TryGotoNextLevel()
        {
            if (!pActivePlace.TryGotoNextLevel())
                return false;
            

            return true;
        }

        public bool ContainsPlace(MortaPlacesEnum morta_place)
        {
            return places_levels_.Find(delegate (MortaPlaceLevels place)
            {
                return place.pPlace == morta_place;
            }) != null;
        }
    }
}
