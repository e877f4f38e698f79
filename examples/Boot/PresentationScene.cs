// What the game's scenes and prefabs hold for its presentation: the subtitles and the narration voice of the boot
// scene's managers, the story's sequences with their lines, the home's and levels' music, and the level camera's
// hooks and shake, built in code the way the engine's loader builds them from the scene and prefab files.
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Pool;
using Priterix.CameraManager;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Music;
using Priterix.Narrative;
using Priterix.Sound;
using Priterix.Subtitle;
using Priterix.ThirdParties.CinemaDirector;
using CinemaDirector;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Boot scene
		// The subtitles' canvas, whose text shows the line of the subtitle handle on top of its stack, and the narration
		// voice, which plays the narration lines one after the other on its emitter.
		private void BootNarration(Transform managers)
		{
			GameObject subtitles = new GameObject("Subtitles", typeof(Canvas));
			subtitles.transform.SetParent(managers);
			Text text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
			text.transform.SetParent(subtitles.transform);
			SubtitleManagerComponent manager = Fill(subtitles.AddComponent<SubtitleManagerComponent>(), "text_", text);
			Fill(manager, "handle_stack_", subtitles.AddComponent<SubtitleHandleStack>());
			Fill(managers.gameObject.AddComponent<NarrationVoiceManagerComponent>(), "sound_emiter_", Emitters(managers.gameObject, "Narration", 1));
		}

		// The home's music, by mood: the morning plays the sad mood's.
		private static void HomeMusic(Family.FamilyStaticDataContainer family)
		{
			Fill(Get<FMODEvent>(family, "sad_mood_home_music_"), "path_", FMODEvents.Musics.Home.Sad_Mood);
			Fill(Get<FMODEvent>(family, "normal_mood_den_music_"), "path_", FMODEvents.Musics.Den.Den_Music);
		}

		// The camera manager's eyes: children of its shake, which moves them, and each telling the manager when it is about
		// to render (the main eye also when its picture is drawn), which updates the camera from its active handle.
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
		// each line at its time, one after the other. The story's words aren't in the repository: the lines are
		// placeholders.
		private SequenceAsset StorySequence(Transform parent, string name, float duration, params string[] lines)
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			SequenceComponent sequence = prefab.AddComponent<SequenceComponent>();
			CinemaDirectorSequenceComponent director = prefab.AddComponent<CinemaDirectorSequenceComponent>();
			sequence.pOnStarted.AddTarget(new ValrarelEventTarget(director, "StartSequence"));
			prefab.AddComponent<Cutscene>().Duration = duration;
			GameObject narrator = new GameObject("Narrator");
			narrator.transform.SetParent(prefab.transform);
			narrator.AddComponent<SubtitleHandle>();
			GameObject group = new GameObject("Narrator group");
			group.transform.SetParent(prefab.transform);
			group.AddComponent<ActorTrackGroup>().Actor = narrator.transform;
			GameObject track = new GameObject("Subtitles");
			track.transform.SetParent(group.transform);
			track.AddComponent<ActorItemTrack>();
			GameObject shown = new GameObject("Shown");
			shown.transform.SetParent(track.transform);
			shown.AddComponent<SetControlHandleCinemaActorAction>().Duration = duration;
			for (int i = 0; i < lines.Length; ++i)
			{
				GameObject line = new GameObject("Line " + (i + 1));
				line.transform.SetParent(track.transform);
				SetSubtitleCinemaDirectorActorEvent set_text = Fill(line.AddComponent<SetSubtitleCinemaDirectorActorEvent>(), "value_", lines[i]);
				set_text.Firetime = duration * i / lines.Length;
			}
			SequenceAsset asset = ScriptableObject.CreateInstance<SequenceAsset>();
			asset.name = prefab.name;
			asset.Initialize(prefab, true);
			return asset;
		}
		#endregion
	}
}
