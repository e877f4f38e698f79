using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using UnityEngine.UI;
using Priterix.CameraManager;
using Priterix.Director;
using Priterix.Narrative;
using Priterix.UI;
using Priterix.Video;
using Priterix.Subtitle;
using Xunit;

namespace Priterix.Tests
{
	public class NarrativeTests
	{
		static MentalTextData Line(EntityEnum character, string text, int weight)
		{
			MentalTextData line = new MentalTextData();
			Engine.Fill(line, "character_", character);
			Engine.Fill(line, "text_", text);
			Engine.Fill(line, "init_weight_", weight);
			return line;
		}

		static MentalTextEventPackage Pack(params MentalTextData[] lines)
		{
			MentalTextEventPackage pack = ScriptableObject.CreateInstance<MentalTextEventPackage>();
			Engine.Fill(pack, "content_datas_", lines);
			return pack;
		}

		// The managers' mental text part as the boot scene holds it: the narration entry point and the mental text manager
		// with its default packs and one slot for the packs the story hands it.
		static MentalTextManagerComponent MakeMentalText(params MentalTextEventPackage[] default_packs)
		{
			GameObject managers = new GameObject("Managers");
			managers.SetActive(false);
			managers.AddComponent<NarrationManagerComponent>();
			MentalTextManagerComponent manager = managers.AddComponent<MentalTextManagerComponent>();
			Engine.Fill(manager, "default_packs_", new List<MentalTextEventPackage>(default_packs));
			managers.SetActive(true);
			return manager;
		}

		[Fact]
		public void MentalTextComesFromThePacksOfTheAskingCharacter()
		{
			Engine.NewScene();
			MentalTextManagerComponent manager = MakeMentalText(
				Pack(Line(EntityEnum.Mother, "The roof leaks again.", 1), Line(EntityEnum.Father, "Where is my sword?", 1)));
			Engine.Frames(1);

			Assert.Equal("The roof leaks again.", manager.GetTextData(EntityEnum.Mother).pText);
			Assert.Equal("Where is my sword?", manager.GetTextData(EntityEnum.Father).pText);
			Assert.Null(manager.GetTextData(EntityEnum.Uncle));
		}

		[Fact]
		public void SlottedPackPushesOutTheOldestWhenTheSlotsAreFull()
		{
			Engine.NewScene();
			MentalTextManagerComponent manager = MakeMentalText();
			manager.AddSlottedPack(Pack(Line(EntityEnum.Son01, "I saw a wolf.", 1)));
			Assert.Equal("I saw a wolf.", manager.GetTextData(EntityEnum.Son01).pText);

			manager.AddSlottedPack(Pack(Line(EntityEnum.Uncle, "Drink with me.", 1)));
			Assert.Null(manager.GetTextData(EntityEnum.Son01));
			Assert.Equal("Drink with me.", manager.GetTextData(EntityEnum.Uncle).pText);
		}

		[Fact]
		public void MentalTextWeightsPickAmongTheCharactersLines()
		{
			Engine.NewScene();
			MentalTextManagerComponent manager = MakeMentalText(
				Pack(Line(EntityEnum.Mother, "Rare", 1), Line(EntityEnum.Mother, "Common", 99)));
			int common = 0;
			for (int i = 0; i < 200; ++i)
			{
				if (manager.GetTextData(EntityEnum.Mother).pText == "Common")
				{
					++common;
				}
			}
			Assert.InRange(common, 180, 200);
		}

		// The start program's first scene with the main story and no save: a new game.
		static Priterix.Boot.BootScene NewGameWithStory()
		{
			Engine.NewScene();
			System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "save.sav"));
			Priterix.Boot.BootScene scene = new Priterix.Boot.BootScene(true);
			scene.Start();
			return scene;
		}

		// One frame of the run, whose frame 250 passes the start screen with a key.
		static void StepPastTheStartScreen(int frame)
		{
			Input.SetKey(KeyCode.Mouse0, frame == 250);
			EngineLoop.StepFrame();
		}

		// A new game with the story, past the start screen's key into its intro: the intro's narrator shows its two lines a
		// second apart, the father leaving his line after them, and the subtitles clear when the sequences are over.
		[Fact]
		public void StoryIntroShowsItsSubtitleLinesInTime()
		{
			Priterix.Boot.BootScene scene = NewGameWithStory();
			try
			{
				List<string> lines = new List<string>();
				List<int> frames = new List<int>();
				for (int frame = 0; frame < 500; ++frame)
				{
					StepPastTheStartScreen(frame);
					string text = Priterix.Boot.BootScene.Get<Text>(SubtitleManagerComponent.sSingleton, "text_").text;
					if (text.Trim().Length > 0 && (lines.Count == 0 || lines[lines.Count - 1] != text))
					{
						lines.Add(text);
						frames.Add(frame);
					}
				}
				Assert.Equal(new[] { "(Intro, first line: placeholder)", "(Intro, second line: placeholder)", "(The father leaving: placeholder)" }, lines);
				Assert.InRange(frames[1] - frames[0], 59, 61);
				Assert.Equal(" ", Priterix.Boot.BootScene.Get<Text>(SubtitleManagerComponent.sSingleton, "text_").text);
			}
			finally
			{
				Input.SetKey(KeyCode.Mouse0, false);
				Priterix.SollaDor.SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// A new game with the story, through the tutorial (the father reaches its end) back home, where the story has
		// brought the family: the morning's idle takes the mother, who says her idle dialogue, typed in its box above her that stays
		// up for its pause (three seconds) and then closes, and is offered to a click, which raises her mental bubble with a line of the mental text packs: the mouse
		// clicks her.
		[Fact]
		public void MothersIdleAtHomeShowsHerDialogueAndAClickRaisesHerMentalText()
		{
			Priterix.Boot.BootScene scene = NewGameWithStory();
			try
			{
				for (int frame = 0; frame < 850; ++frame)
				{
					StepPastTheStartScreen(frame);
				}
				Priterix.GameManager.GameManagerComponent.sSingleton.GetPlayers(true)[0].transform.position = System.Array.Find(Object.FindObjectsOfType<Transform>(), zone => zone.name == "Tutorial end zone").position;
				EntityComponent mother = null;
				for (int frame = 0; frame < 1200 && (mother == null || !mother.pIsBusy); ++frame)
				{
					EngineLoop.StepFrame();
					mother = EntityContainerComponent.sSingleton != null ? EntityContainerComponent.sSingleton.GetEntity(EntityEnum.Mother) : null;
				}
				Assert.True(mother.pIsBusy);
				Priterix.Dialogue.DialogueBoxComponent box = Object.FindObjectOfType<Priterix.Dialogue.DialogueBoxComponent>();
				Engine.Frames(120);
				Assert.Equal("[000000FF](Mother's idle line: placeholder)[-][00000000][-]", Priterix.Boot.BootScene.Get<Text>(box, "text_").text);
				Assert.Equal((Vector2)mother.transform.position + new Vector2(0f, 2f), (Vector2)box.transform.position);
				Assert.False(box.pClosed);
				Engine.Frames(200);
				Assert.True(box.pClosed);

				// The player clicks her clickable area, a little under its centre; the event system sends the click to it.
				WorldSpaceClickableAreaUIComponent area = System.Array.Find(Object.FindObjectsOfType<WorldSpaceClickableAreaUIComponent>(), clickable => clickable.name.StartsWith("Clickable area"));
				Input.mousePosition = CameraManagerComponent.sSingleton.pMainCameraEye.WorldToScreenPoint(area.transform.position + new Vector3(0f, -0.7f, 0f));
				Input.SetKey(KeyCode.Mouse0, true);
				EngineLoop.StepFrame();
				Input.SetKey(KeyCode.Mouse0, false);
				EngineLoop.StepFrame();
				MentalBubbleTextComponent bubble = Object.FindObjectOfType<MentalBubbleTextComponent>();
				Assert.Equal("(The mother's thought: placeholder)", bubble.GetComponent<Text>().text);
			}
			finally
			{
				Input.SetKey(KeyCode.Mouse0, false);
				Priterix.SollaDor.SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		static T Child<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent);
			return go.AddComponent<T>();
		}

		static DirectorHandle MakeDirectorHandle(Transform parent, string name, bool players_hud, bool pause_allowed)
		{
			UIParameters ui = new UIParameters();
			Engine.Fill(ui, "players_hud", players_hud);
			Engine.Fill(ui, "loots_hud", players_hud);
			Engine.Fill(ui, "ui_manager_enabled_", true);
			DirectorHandle handle = Child<DirectorHandle>(parent, name);
			Engine.Fill(handle, "ui_", ui);
			Engine.Fill(handle, "is_pause_alowed_", pause_allowed);
			return handle;
		}

		[Fact]
		public void DirectorHandleSetsTheHUDAndPauseWhileItIsOnTop()
		{
			Engine.NewScene();
			GameObject managers = new GameObject("Managers");
			managers.SetActive(false);
			UIParliament parliament = managers.AddComponent<UIParliament>();
			PlayerHUDComponent player_hud = Child<PlayerHUDComponent>(managers.transform, "Player HUD");
			LootsHUDComponent loot_hud = Child<Canvas>(managers.transform, "Loot HUD").gameObject.AddComponent<LootsHUDComponent>();
			WorldSpaceCanvas world_canvas = Child<Canvas>(managers.transform, "World canvas").gameObject.AddComponent<WorldSpaceCanvas>();
			PauseMenuComponent pause = Child<Canvas>(managers.transform, "Pause").gameObject.AddComponent<PauseMenuComponent>();
			Engine.Fill(parliament, "players_hud_", new[] { player_hud });
			Engine.Fill(parliament, "loot_hud_", loot_hud);
			Engine.Fill(parliament, "world_space_canvas_", world_canvas);
			Engine.Fill(parliament, "pause_menu_", pause);
			Child<UIManager>(managers.transform, "UI manager");
			CameraManagerComponent camera = Child<CameraManagerComponent>(managers.transform, "Camera manager");
			Engine.Fill(camera, "main_camera_eye_", Child<Camera>(camera.transform, "Eye"));
			RenderOutputManager render_output = Child<RenderOutputManager>(managers.transform, "Render output");
			Engine.Fill(render_output, "camera_manager_", camera);
			Engine.Fill(render_output, "video_player_manager_", Child<VideoPlayerManager>(managers.transform, "Video"));
			DirectorComponent director = Child<DirectorComponent>(managers.transform, "Director");
			DirectorHandleStack stack = director.gameObject.AddComponent<DirectorHandleStack>();
			Engine.Fill(stack, "default_handle_", MakeDirectorHandle(director.transform, "Playing", true, true));
			Engine.Fill(director, "handle_stack_", stack);
			Engine.Fill(director, "mouse_cursor_", Child<MouseCursor>(managers.transform, "Cursor"));
			Engine.Fill(director, "render_output_", render_output);
			managers.SetActive(true);
			Engine.Frames(2);
			Assert.True(player_hud.gameObject.activeSelf);
			Assert.True(loot_hud.GetState());
			Assert.True(pause.pIsPauseAllowed);

			DirectorHandle cutscene = MakeDirectorHandle(director.transform, "Cutscene", false, false);
			cutscene.Push();
			Engine.Frames(1);
			Assert.False(player_hud.gameObject.activeSelf);
			Assert.False(loot_hud.GetState());
			Assert.False(pause.pIsPauseAllowed);

			cutscene.Pop();
			Engine.Frames(1);
			Assert.True(player_hud.gameObject.activeSelf);
			Assert.True(pause.pIsPauseAllowed);
		}
	}
}
