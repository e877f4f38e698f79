// The in-run procedural events that the game's first scene holds dormant beside the main story: the unchaining slaves
// event, which wakes when a level is made and runs its HFSM in the level; built in code the way the engine's loader
// builds its prefab from the prefab file.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.SollaDor;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// The unchaining slaves' handle keeps its identity from one start to the next, so that its save record finds it.
		public const string kUnchainingSlavesGUID = "unchaining-slaves";

		#region Procedural events
		// The dormant events' handles of SollaDor's collection: the main story's with the story, and the in-run events'.
		public ProceduralEventHandleAsset[] DormantEvents(Transform managers)
		{
			List<ProceduralEventHandleAsset> events = new List<ProceduralEventHandleAsset>();
			if (with_story_)
			{
				events.Add(MainStory(managers));
			}
			events.Add(UnchainingSlaves(managers));
			return events.ToArray();
		}
		#endregion

		#region Prefabs
		// The unchaining slaves' prefab: the procedural event that runs the UnchainingSlavesHFSM. It wakes when a level's
		// matrix is made, one at a time and only while its save record doesn't exist; its cutscene's room goes in the
		// Cave's levels labelled for narrative events; the level's unloading before its fight is won fails it.
		public ProceduralEventHandleAsset UnchainingSlaves(Transform parent)
		{
			GameObject prefab = Prefab(parent, "Unchaining slaves");
			UnchainingSlavesHFSM hfsm = Fill(prefab.AddComponent<UnchainingSlavesHFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			Fill(hfsm, "Cutscene_required_level_labels_", new List<LevelLabelEnum> { LevelLabelEnum.NarrativeEvent });
			Fill(hfsm, "Cutscene_supported_chapters_", new List<MortaPlacesEnum> { MortaPlacesEnum.Cave });
			HFSMProceduralEvent slaves = prefab.AddComponent<HFSMProceduralEvent>();
			Fill(slaves, "event_name_", "Unchaining slaves");
			Fill(slaves, "hfsm_", hfsm);
			Fill(slaves, "active_event_supporter_components_", new List<MonoBehaviour>());
			ActivationCondition condition = new ActivationCondition();
			Fill(condition, "check_time_", ActivationCheckTime.CreatingMatrix);
			Fill(condition, "check_parallel_count_", true);
			Fill(condition, "max_parallel_count_", 0);
			Fill(condition, "check_data_not_exists_", true);
			Fill(condition, "required_level_labels_", new List<LevelLabelEnum>());
			Fill(slaves, "activation_condition_", condition);
			ProceduralEventHandleAsset handle = ScriptableObject.CreateInstance<ProceduralEventHandleAsset>();
			handle.name = prefab.name;
			Fill(handle, "guid_", kUnchainingSlavesGUID);
			handle.Initialize(prefab, false);
			return handle;
		}
		#endregion
	}
}
