/*
 * Scene-level holder for family emotion assets, idle sequence collections, the mental text prefab
 * and home music, reached through a static instance set in Awake. StartRandomIdles fills up to a
 * quota of entities. On each pass it filters the home idle sequences down to those whose whole
 * cast is free and whose mood is allowed. It then starts one of them at random and removes its
 * cast from the free pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Narrative;
using Priterix.Utilities;
using Valrarel;
using Valrarel.FMOD;

namespace Priterix.Family
{
	public class FamilyStaticDataContainer : MonoBehaviour
	{
		static FamilyStaticDataContainer singleton_;

		[SerializeField] private EmotionAsset hopful_emotion_;
		[SerializeField] private EmotionAsset disappointed_emotion_;
		[SerializeField] private EmotionAsset happy_emotion_;
		[SerializeField] private EmotionAsset scared_emotion_;

		[SerializeField] private IdentifiableAssetCollectionComponent emotion_supported_idle_collection_;
		[SerializeField] private IdentifiableAssetCollectionComponent home_objects_idle_collection_;

		[SerializeField] private PrefabHandle mental_text_prefab_;

		[SerializeField] private FMODEvent normal_mood_den_music_;
		[SerializeField] private FMODEvent sad_mood_home_music_;


		/// <summary>
		/// In play mode this returns the instance registered in Awake, which is null before any
		/// Awake has run. Outside play mode it searches the scene on every call.
		/// </summary>
		public static FamilyStaticDataContainer sSingleton 			{ get { return Application.isPlaying ? singleton_ : FindObjectOfType<FamilyStaticDataContainer> (); } }

		public EmotionAsset pHopfulEmotion 							{ get { return this.hopful_emotion_; } }
		public EmotionAsset pDisappointedEmotion 					{ get { return this.disappointed_emotion_; } }
		public EmotionAsset pHappyEmotion 							{ get { return this.happy_emotion_; } }
		public EmotionAsset pScaredEmotion 							{ get { return this.scared_emotion_; } }

		public IdentifiableAssetCollectionComponent pEmotionSupportedIdleCollection 	{ get { return this.emotion_supported_idle_collection_; } }
		public IdentifiableAssetCollectionComponent pHomeObjectsIdleCollection 			{ get { return this.home_objects_idle_collection_; } }

		public PrefabHandle pMentalTextPrefab 					{ get { return this.mental_text_prefab_; } }

		/// <summary>
		/// Returns the number of entities put into idles. The result never exceeds entity_count,
		/// because each chosen idle's cast must fit the remaining quota.
		/// </summary>
		public int StartRandomIdles(List<Narrative.EntityComponent> entities, List<AnimationMoodEnum> supported_moods, int entity_count)
		{
			EntityContainerComponent entity_container = EntityContainerComponent.sSingleton;

			int 							result = 0;
			List<EntityEnum> 				entities_enum = new List<EntityEnum>();

			// Only entities that are not busy become candidates.
			for (int index = 0; index < entities.Count; ++index)
			{
				if (!entities [index].pIsBusy)
				{
					entities_enum.Add (entities [index].pEntityEnum);
				}
			}

			// The list is fetched once, and the filter then narrows this same list in place on
			// every pass, so an idle that was rejected is never checked again.
			var home_idles = emotion_supported_idle_collection_.GetAll<HomeIdleSequenceAsset> ();
			while (result < entity_count)
			{
				FilterRelatedIdles(ref home_idles, entities_enum, supported_moods, entity_count - result);
				// Stops early when no idle fits the free entities or the remaining quota.
				if (home_idles.Count == 0)
					break;

				int random_index = UnityEngine.Random.Range (0, home_idles.Count);

				HomeIdleSequenceAsset home_idle_asset = home_idles [random_index];
				CinematicUtility.StartSequence (home_idle_asset);

				List<EntityEnum> entities_in_list = home_idle_asset.GetSequenceComponent().pEntitiesEnum;
				for (int index = 0; index < entities_in_list.Count; ++index)
				{
					// Takes the cast out of the pool so that no entity is placed in two idles.
					entities_enum.Remove (entities_in_list [index]);
				}
				// Example: with entity_count 3, an idle with a cast of two leaves result at 2, so
				// the next filter accepts only idles with a single entity.
				result += entities_in_list.Count;				
			}
			return result;
		}

		/// <summary>
		/// Removes in place every entry that fails IsRelatedIdle. The index-- after RemoveAt
		/// re-checks the item that shifted into the current slot.
		/// </summary>
		static void FilterRelatedIdles(ref List<HomeIdleSequenceAsset> current_list, List<EntityEnum> entities_enum, List<AnimationMoodEnum> supported_moods, int max_entity_count)
		{
			for (int index = 0; index < current_list.Count; ++index)
			{
				HomeIdleSequenceAsset home_idle = current_list [index];
				if (!IsRelatedIdle (home_idle, entities_enum, supported_moods, max_entity_count))
				{
					current_list.RemoveAt (index);
					index--;
				}
			}
		}

		/// <summary>
		/// An idle qualifies only when three things hold: its cast size is within max_entity_count,
		/// every cast member is still free, and its mood is in supported_moods.
		/// </summary>
		static bool IsRelatedIdle(HomeIdleSequenceAsset home_idle, List<EntityEnum> entities_enum, List<AnimationMoodEnum> supported_moods, int max_entity_count)
		{
			Narrative.SequenceComponent sequence_component = home_idle.GetSequenceComponent ();
			HomeIdleSequenceComponent	home_idle_component = home_idle.GetHomeIdleComponent ();

			if (sequence_component.pEntitiesEnum.Count > max_entity_count)
			{
				return false;
			}

			for (int index = 0; index < sequence_component.pEntitiesEnum.Count; index++)
			{
				if (!entities_enum.Contains (sequence_component.pEntitiesEnum [index]))
				{
					return false;
				}
			}

			if (!supported_moods.Contains (home_idle_component.pMood))
			{
				return false;
			}

			return true;
		}

		public FMODEvent pNormalMoodDenMusic				{ get { return this.normal_mood_den_music_; } }
		public FMODEvent pSadMoodHomeMusic					{ get { return this.sad_mood_home_music_; } }

		/// <summary>
		/// Returns the sad home track in every case; the normal den track is reachable only through
		/// its property.
		/// </summary>
		public FMODEvent GetHomeMusic()
		{
			return sad_mood_home_music_;
		}

		void Awake()
		{
			// Registers this instance for sSingleton, and any later Awake on another container
			// replaces it.
			singleton_ = this;
		}

	}
}
