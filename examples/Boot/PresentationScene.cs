// What the game's scenes and prefabs hold for its presentation: the subtitles, narration voice, dialogues and mental
// texts of the boot scene's managers, the family's idles and the mother at home, the story's sequences with their
// lines, the home's and levels' music, and the camera's eyes and the level camera's hooks, built in code the way the
// engine's loader builds them from the scene and prefab files.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEditor.Events;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Pool;
using Priterix.CameraManager;
using Priterix.Dialogue;
using Priterix.Family;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Music;
using Priterix.Narrative;
using Priterix.Sound;
using Priterix.Subtitle;
using Priterix.UI;
using Priterix.ThirdParties.CinemaDirector;
using CinemaDirector;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Boot scene
		// The subtitles' canvas, whose text shows the line of the subtitle handle on top of its stack, the narration voice,
		// which plays the narration lines one after the other on its emitter, and the dialogues.
		private void BootNarration(Transform managers)
		{
			GameObject subtitles = new GameObject("Subtitles", typeof(Canvas));
			subtitles.transform.SetParent(managers);
			Text text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
			text.transform.SetParent(subtitles.transform);
			SubtitleManagerComponent manager = Fill(subtitles.AddComponent<SubtitleManagerComponent>(), "text_", text);
			Fill(manager, "handle_stack_", subtitles.AddComponent<SubtitleHandleStack>());
			Fill(managers.gameObject.AddComponent<NarrationVoiceManagerComponent>(), "sound_emiter_", Emitters(managers.gameObject, "Narration", 1));
			BootDialogues(managers);
		}

		// What the family's data holds: the home's music by mood (the morning plays the sad mood's), the mental bubble
		// that a click on a member of the family raises, and the idles that the morning starts for the family at home
		// (the story brings them home): the mother's.
		private void HomeFamily(FamilyStaticDataContainer family)
		{
			Fill(Get<FMODEvent>(family, "sad_mood_home_music_"), "path_", FMODEvents.Musics.Home.Sad_Mood);
			Fill(Get<FMODEvent>(family, "normal_mood_den_music_"), "path_", FMODEvents.Musics.Den.Den_Music);
			GameObject bubble = Prefab(family.transform, "Mental bubble");
			bubble.AddComponent<PooledObjectComponent>();
			bubble.AddComponent<Text>();
			bubble.AddComponent<MentalBubbleTextComponent>();
			Fill(family, "mental_text_prefab_", PooledHandle(bubble));
			Fill(Get<IdentifiableAssetCollectionComponent>(family, "emotion_supported_idle_collection_"), "assets_", new List<IdentifiableAsset> { FamilyIdle(family.transform, EntityEnum.Mother) });
		}

		// A member of the family's idle at home, in the normal mood, in the house: a sequence that takes her for half a
		// minute.
		private HomeIdleSequenceAsset FamilyIdle(Transform parent, EntityEnum entity)
		{
			GameObject prefab = SequencePrefab(parent, entity + " idle", 30f);
			Fill(Fill(prefab.AddComponent<HomeIdleSequenceComponent>(), "mood_", AnimationMoodEnum.Normal), "floor_", HomeIdleFloorEnum.House);
			EntityGroup(prefab, entity);
			HomeIdleSequenceAsset asset = ScriptableObject.CreateInstance<HomeIdleSequenceAsset>();
			asset.UpdateGUID();
			return SequenceOf(asset, prefab);
		}

		// The dialogue manager and the prefabs it takes its dialogues from: a dialogue takes a box for each of its
		// characters, and a box's HFSM opens it, types its character's lines and closes it. The box's looping clip tells
		// it, each time it loops, that its opening or closing animation is over. The mental texts' lines, and the
		// clickable area that the world space canvas shows over a member of the family while a sequence takes her, whose
		// event trigger tells it of the clicks that the event system sends it.
		private void BootDialogues(Transform managers)
		{
			GameObject box = Prefab(managers, "Dialogue box");
			box.AddComponent<PooledObjectComponent>();
			Fill(box.AddComponent<DialogueBoxHFSM>(), "initialize_mode_", ActivationModeEnum.AtAwake);
			Text text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
			text.transform.SetParent(box.transform);
			Fill(box.AddComponent<DialogueBoxComponent>(), "text_", text);
			AnimationClip clip = new AnimationClip() { name = "Box", wrapMode = WrapMode.Loop };
			clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.25f, 1f));
			clip.AddEvent(new AnimationEvent() { time = 0.25f, functionName = "OpeningFinished" });
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Box"] = clip;
			Animator animator = box.AddComponent<Animator>();
			animator.runtimeAnimatorController = clips;
			animator.Play("Box");
			GameObject dialogue = Prefab(managers, "Dialogue");
			dialogue.AddComponent<PooledObjectComponent>();
			Fill(dialogue.AddComponent<DialogueComponent>(), "dialogue_box_prefab_handle_", PooledHandle(box));
			Fill(managers.gameObject.AddComponent<DialogueManager>(), "dialogue_prefab_handle_", PooledHandle(dialogue));

			MentalTextData line = Fill(Fill(Fill(new MentalTextData(), "character_", EntityEnum.Mother), "text_", "(The mother's thought: placeholder)"), "init_weight_", 1);
			MentalTextEventPackage pack = Fill(ScriptableObject.CreateInstance<MentalTextEventPackage>(), "content_datas_", new[] { line });
			Fill(managers.GetComponent<MentalTextManagerComponent>(), "default_packs_", new List<MentalTextEventPackage> { pack });
			GameObject area = Prefab(managers, "Clickable area");
			area.AddComponent<RectTransform>();
			area.AddComponent<PooledObjectComponent>();
			WorldSpaceClickableAreaUIComponent clickable = Fill(area.AddComponent<WorldSpaceClickableAreaUIComponent>(), "image_", area.AddComponent<Image>());
			EventTrigger.Entry click = new EventTrigger.Entry() { eventID = EventTriggerType.PointerClick };
			UnityEventTools.AddVoidPersistentListener(click.callback, clickable.MouseClickEventHandler);
			area.AddComponent<EventTrigger>().triggers.Add(click);
			Fill(managers.GetComponent<UIStaticDataContainer>(), "clickable_area_ui_prefab_handle_", PooledHandle(area));
			// The event system sends the mouse's clicks to the world space canvas's graphics under the pointer.
			GameObject canvas = managers.GetComponent<UIParliament>().pWorldSpaceCanvas.gameObject;
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Fill(canvas.AddComponent<WorldSpaceCanvasGraphicRaycaster>(), "canvas_", canvas.GetComponent<Canvas>());
			GameObject events = new GameObject("Event system");
			events.transform.SetParent(managers);
			events.AddComponent<EventSystem>();
			events.AddComponent<StandaloneInputModule>();
		}

		// A member of the family at home, with her emotion, the dialogue box's place over her, her idle dialogue and the
		// mental bubble that a click on her raises. When a sequence takes her (her idle), she says her dialogue, which stays
		// up three seconds once typed, and the click is offered; when it lets her go, the click is gone. Her line is a
		// placeholder.
		private static void FamilyMember(GameObject member, EntityEnum entity)
		{
			member.SetActive(false);
			member.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
			member.AddComponent<EntityEmotionComponent>();
			MentalBubbleRaiserComponent raiser = Fill(Fill(member.AddComponent<MentalBubbleRaiserComponent>(), "entity_", entity), "bubble_duration_", 3f);
			Fill(member.AddComponent<DialogueBoxDisplayerComponent>(), "offset_", new Vector2(0f, 2f));
			DialogueAsset dialogue = ScriptableObject.CreateInstance<DialogueAsset>();
			DialogueAtomic atomic = Fill(new DialogueAtomic(), "text_", "(" + entity + "'s idle line: placeholder)");
			Fill(atomic, "on_exit_", Fill(ScriptableObject.CreateInstance<DelayDialogueEvent>(), "delay_seconds_", 3f));
			Fill(Fill(dialogue, "characters_", new List<string> { entity.ToString() }), "atomics_", new List<DialogueAtomic> { atomic });
			IdleDialoguesComponent idle = Fill(member.AddComponent<IdleDialoguesComponent>(), "dialogues_", new List<DialogueProbabilityPair> { new DialogueProbabilityPair(dialogue, 1f) });
			EntityComponent entity_component = member.GetComponent<EntityComponent>();
			Get<ValrarelEvent>(entity_component, "on_became_busy_").AddTarget(new ValrarelEventTarget(raiser, "OnBecameBusy_EventHandler"));
			Get<ValrarelEvent>(entity_component, "on_became_busy_").AddTarget(new ValrarelEventTarget(idle, "ShowAnIdleDialogue"));
			Get<ValrarelEvent>(entity_component, "on_became_free_").AddTarget(new ValrarelEventTarget(raiser, "OnBecameFree_EventHandler"));
			member.SetActive(true);
		}

		// The camera manager's eyes: children of its shake, which moves them, and each telling the manager when it is about
		// to render (the main eye also when its picture is drawn), which updates the camera from its active handle. The main
		// eye is the scene's main camera.
		private static void CameraEyes(CameraManagerComponent camera_manager)
		{
			Transform shake = Get<CameraShakeComponent>(camera_manager, "camera_shake_component_").transform;
			foreach (string eye in new[] { "main_camera_eye_", "occlusion_camera_eye_" })
			{
				Transform eye_transform = Get<Camera>(camera_manager, eye).transform;
				eye_transform.SetParent(shake, false);
				eye_transform.localPosition = Vector3.zero;
				string receiver = eye == "main_camera_eye_" ? "main_eye_precull_event_receiver_" : "occlusion_eye_precull_event_receiver_";
				UnityEngine.Object.DestroyImmediate(Get<CameraPrecullEventReceiver>(camera_manager, receiver).gameObject);
				Fill(camera_manager, receiver, Fill(eye_transform.gameObject.AddComponent<CameraPrecullEventReceiver>(), "event_receiver_", camera_manager));
			}
			camera_manager.pMainCameraEye.gameObject.tag = "MainCamera";
			UnityEngine.Object.DestroyImmediate(Get<CameraRenderImageEventReceiver>(camera_manager, "main_eye_render_image_event_receiver_").gameObject);
			CameraRenderImageEventReceiver render_image = camera_manager.pMainCameraEye.gameObject.AddComponent<CameraRenderImageEventReceiver>();
			Fill(camera_manager, "main_eye_render_image_event_receiver_", Fill(render_image, "event_receiver_", camera_manager));
		}
		#endregion

		#region Levels
		// A level's music pass: it asks the music manager for the place's music and ambience when the level starts, and
		// stops them when the level ends.
		private static void LevelMusic(GameObject level, string music, string ambient)
		{
			GameObject pass = new GameObject("Music pass");
			pass.transform.SetParent(level.transform);
			MusicMatrixPassDataLoader loader = pass.AddComponent<MusicMatrixPassDataLoader>();
			Fill(Get<FMODEvent>(loader, "music_"), "path_", music);
			Fill(Get<FMODEvent>(loader, "ambient_"), "path_", ambient);
		}

		// The level camera follows the players while its handle is the active one, easing toward them.
		public static LevelCameraManager FollowPlayers(LevelCameraManager level_camera)
		{
			CameraHandle handle = level_camera.GetComponent<CameraHandle>();
			Get<ValrarelEvent>(handle, "on_activated_").AddTarget(new ValrarelEventTarget(level_camera, "CameraActivated_EventHandler"));
			Get<ValrarelEvent>(handle, "on_deactivated_").AddTarget(new ValrarelEventTarget(level_camera, "CameraDeactivated_EventHandler"));
			return Fill(Fill(level_camera, "move_lerp_factor_", 5f), "lead_lerp_factor_", 5f);
		}
		#endregion

		#region Story
		// A story sequence's prefab: a cutscene whose narrator group pushes its subtitle handle while it plays and sets
		// each line at its time, one after the other, and whose father group takes the father's entity and shows or hides
		// him midway. The story's words aren't in the repository: the lines are placeholders.
		private SequenceAsset StorySequence(Transform parent, string name, float duration, bool father_shown, params string[] lines)
		{
			GameObject prefab = SequencePrefab(parent, name, duration);
			Narrator(prefab, duration, lines);
			EntityVisibilityState state = Fill(Fill(new EntityVisibilityState(), "visibility_", father_shown), "shadow_visibility_", father_shown);
			Fill(Item<SetEntityVisibilityCinemaActorEvent>(Track(EntityGroup(prefab, EntityEnum.Father).gameObject), father_shown ? "Shown" : "Hidden"), "visibility_state_", state).Firetime = duration / 2f;
			return SequenceOf(ScriptableObject.CreateInstance<SequenceAsset>(), prefab);
		}

		// A sequence's narrator group: it pushes its subtitle handle while the sequence plays and sets each line at its
		// time, one after the other.
		private static void Narrator(GameObject prefab, float duration, params string[] lines)
		{
			GameObject narrator = new GameObject("Narrator");
			narrator.transform.SetParent(prefab.transform);
			narrator.AddComponent<SubtitleHandle>();
			GameObject group = new GameObject("Narrator group");
			group.transform.SetParent(prefab.transform);
			group.AddComponent<ActorTrackGroup>().Actor = narrator.transform;
			Transform track = Track(group);
			Item<SetControlHandleCinemaActorAction>(track, "Shown").Duration = duration;
			for (int i = 0; i < lines.Length; ++i)
			{
				Fill(Item<SetSubtitleCinemaDirectorActorEvent>(track, "Line " + (i + 1)), "value_", lines[i]).Firetime = duration * i / lines.Length;
			}
		}

		// A sequence's prefab, pooled: its start plays its cutscene, of the given length.
		private GameObject SequencePrefab(Transform parent, string name, float duration)
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			SequenceComponent sequence = prefab.AddComponent<SequenceComponent>();
			sequence.pOnStarted.AddTarget(new ValrarelEventTarget(prefab.AddComponent<CinemaDirectorSequenceComponent>(), "StartSequence"));
			prefab.AddComponent<Cutscene>().Duration = duration;
			return prefab;
		}

		private static T SequenceOf<T>(T asset, GameObject prefab) where T : SequenceAsset
		{
			asset.name = prefab.name;
			asset.Initialize(prefab, true);
			return asset;
		}

		// The sequence takes the entity, whose actor group it points at the entity when it starts.
		private static ActorTrackGroup EntityGroup(GameObject prefab, EntityEnum entity)
		{
			GameObject group = new GameObject(entity + " group");
			group.transform.SetParent(prefab.transform);
			ActorTrackGroup actor_group = group.AddComponent<ActorTrackGroup>();
			Fill(prefab.GetComponent<SequenceComponent>(), "entities_enum_", new List<EntityEnum> { entity });
			Fill(prefab.GetComponent<CinemaDirectorSequenceComponent>(), "actor_groups_", new List<CinemaDirectorActorEntityEnumPair> { new CinemaDirectorActorEntityEnumPair(actor_group, entity) });
			return actor_group;
		}

		// An actor track of a group, and an item on it.
		private static Transform Track(GameObject group)
		{
			GameObject track = new GameObject("Track");
			track.transform.SetParent(group.transform);
			return track.AddComponent<ActorItemTrack>().transform;
		}

		private static T Item<T>(Transform track, string name) where T : TimelineItem
		{
			GameObject item = new GameObject(name);
			item.transform.SetParent(track);
			return item.AddComponent<T>();
		}
		#endregion
	}
}
