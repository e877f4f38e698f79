// The main story as the game's first scene holds it: SollaDor, which keeps the active procedural events, and the
// procedural events' data, whose collection lists the dormant events' handles, the main story's among them; built in
// code the way the engine's loader builds them from the scene and prefab files.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Priterix.Narrative;
using Priterix.SollaDor;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// The main story's handle keeps its identity from one start to the next, so that the saved story finds it again.
		public const string kMainStoryGUID = "main-story";

		#region Procedural events
		// SollaDor and the procedural events' data, on an object of the managers, with the collection of the dormant
		// events' handles that they wake up from.
		public void BuildProceduralEvents(Transform managers, params ProceduralEventHandleAsset[] events)
		{
			GameObject procedural_events = new GameObject("SollaDor");
			procedural_events.transform.SetParent(managers);
			procedural_events.AddComponent<SollaDorComponent>();
			IdentifiableAssetCollectionComponent collection = procedural_events.AddComponent<IdentifiableAssetCollectionComponent>();
			Fill(collection, "assets_", new List<IdentifiableAsset>(events));
			Fill(procedural_events.AddComponent<ProceduralEventStaticDataContainer>(), "procedural_narratives_handle_collection_", collection);
		}
		#endregion

		#region Prefabs
		// The main story's prefab: the procedural event that runs the story's HFSM, its data, and the sequences of the
		// story's nodes. It wakes up when the home enters its initial state, unless a story of its own is already
		// active.
		public ProceduralEventHandleAsset MainStory(Transform parent)
		{
			GameObject prefab = Prefab(parent, "Main story");
			MainStoryHFSM hfsm = Fill(prefab.AddComponent<MainStoryHFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			foreach (string sequence in new[] { "Fall_of_Morta_nightmare_sequence_", "backers_credits_sequence_", "Cave_wind_opening_in_den_sequence_", "Cave_wind_portal_active_idle_" })
			{
				Fill(hfsm, sequence, BlankSequence(sequence.Trim('_')));
			}
			Fill(hfsm, "Fall_of_Morta_intro_sequence_", StorySequence(parent, "Fall of Morta intro", 2f, true, "(Intro, first line: placeholder)", "(Intro, second line: placeholder)"));
			Fill(hfsm, "Fall_of_Morta_intro_john_leaving_sequence_", StorySequence(parent, "Father leaving", 1f, false, "(The father leaving: placeholder)"));
			Fill(hfsm, "Den_Opening_den_opening_sequence_", StorySequence(parent, "Den opening", 1f, true, "(The den opening: placeholder)"));
			// Once the Wind Temple is open, the home's start plays the den's wind portal idling, the story's own idle sequence.
			MainStoryData data = Fill(prefab.AddComponent<MainStoryData>(), "wind_portal_active_state_", Get<SequenceAsset>(hfsm, "Cave_wind_portal_active_idle_"));
			HFSMProceduralEvent story = prefab.AddComponent<HFSMProceduralEvent>();
			Fill(story, "event_name_", "Main story");
			Fill(story, "hfsm_", hfsm);
			Fill(story, "active_event_supporter_components_", new List<MonoBehaviour> { data });
			ActivationCondition condition = new ActivationCondition();
			Fill(condition, "check_time_", ActivationCheckTime.EnteringHomeInitialState);
			Fill(condition, "check_parallel_count_", true);
			Fill(condition, "max_parallel_count_", 0);
			Fill(story, "activation_condition_", condition);
			ProceduralEventHandleAsset handle = ScriptableObject.CreateInstance<ProceduralEventHandleAsset>();
			handle.name = prefab.name;
			Fill(handle, "guid_", kMainStoryGUID);
			handle.Initialize(prefab, false);
			return handle;
		}

		// A short blank cutscene, where the story's art would play.
		private static SequenceAsset BlankSequence(string name)
		{
			SequenceAsset asset = ScriptableObject.CreateInstance<SequenceAsset>();
			asset.name = name;
			BlankPrefab(asset);
			return asset;
		}
		#endregion
	}
}
