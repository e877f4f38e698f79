/*
 * Tests for HUD components built by hand in an empty scene rather than loaded from one. Each test
 * adds the components to new objects, sets their serialized fields by name with Engine.Fill, then
 * drives them by direct calls and stepped frames. The screen text tests time its fades with 0.1 s
 * frames, the parliament test shows and hides two player HUDs together, and the loading test
 * checks when its canvas appears.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.King;
using Priterix.UI;
using Xunit;

namespace Priterix.Tests
{
	public class HudTests
	{
		// The screen text HUD as the scene holds it: its texts and image filled before it wakes, fading in and out over half a second.
		static ScreenTextHUDComponent MakeScreenText(out Text title)
		{
			GameObject go = new GameObject("Screen text");
			// Kept inactive so the component's Awake runs only at the SetActive(true) below, after
			// every field it reads has been filled.
			go.SetActive(false);
			ScreenTextHUDComponent hud = go.AddComponent<ScreenTextHUDComponent>();
			title = new GameObject("Title").AddComponent<Text>();
			Engine.Fill(hud, "title_text_", title);
			Engine.Fill(hud, "description_text_", new GameObject("Description").AddComponent<Text>());
			Engine.Fill(hud, "image_", new GameObject("Image").AddComponent<Image>());
			Engine.Fill(hud, "fade_in_curve_", AnimationCurve.Linear(0f, 0f, 0.5f, 1f));
			Engine.Fill(hud, "fade_out_curve_", AnimationCurve.Linear(0f, 1f, 0.5f, 0f));
			go.SetActive(true);
			return hud;
		}

		[Fact]
		public void ScreenTextFadesInStaysThenFadesOut()
		{
			Engine.NewScene();
			Text title;
			ScreenTextHUDComponent hud = MakeScreenText(out title);
			Engine.Frames(1);
			Assert.False(hud.enabled);
			Assert.Equal(0f, title.color.a);

			hud.ShowText("Relic of Storms", "Lightning follows you", 1f);
			Assert.Equal("Relic of Storms", title.text);
			// Three frames of 0.1 s are 0.3 s into the 0.5 s linear fade-in, so alpha is partway,
			// about 0.6.
			Engine.Frames(3, 0.1f);
			Assert.InRange(title.color.a, 0.1f, 0.9f);
			Engine.Frames(5, 0.1f);
			Assert.Equal(1f, title.color.a);

			// Twenty frames of 0.1 s give 2 s, enough for the 1 s passed to ShowText plus the
			// half-second fade-out.
			Engine.Frames(20, 0.1f);
			Assert.Equal(0f, title.color.a);
			Assert.False(hud.enabled);
		}

		[Fact]
		public void NewScreenTextWhileOneIsShownWaitsForItsFadeOut()
		{
			Engine.NewScene();
			Text title;
			ScreenTextHUDComponent hud = MakeScreenText(out title);
			hud.ShowText("First", 5f);
			Engine.Frames(8, 0.1f);
			Assert.Equal(1f, title.color.a);

			hud.ShowText("Second", 5f);
			Assert.Equal("First", title.text);
			// After 0.7 s the second title is in, long before the first's 5 s would end, so the
			// new request cuts the first short through its fade-out.
			Engine.Frames(7, 0.1f);
			Assert.Equal("Second", title.text);
		}

		[Fact]
		public void ParliamentShowsAndHidesEveryPlayerHUD()
		{
			Engine.NewScene();
			GameObject go = new GameObject("UI");
			UIParliament parliament = go.AddComponent<UIParliament>();
			PlayerHUDComponent first = new GameObject("P1 HUD").AddComponent<PlayerHUDComponent>();
			PlayerHUDComponent second = new GameObject("P2 HUD").AddComponent<PlayerHUDComponent>();
			Engine.Fill(parliament, "players_hud_", new[] { first, second });
			Engine.Frames(1);
			Assert.Same(parliament, UIParliament.sSingleton);

			parliament.SetAllPlayerHUDsVisible(false);
			Assert.False(first.gameObject.activeSelf);
			Assert.False(second.gameObject.activeSelf);
			parliament.SetAllPlayerHUDsVisible(true);
			Assert.True(parliament.pPlayersHUDState);
			Assert.True(second.gameObject.activeSelf);

			parliament.DisableAllPlayerHUDs();
			Assert.False(parliament.pPlayersHUDState);
			Assert.False(first.gameObject.activeSelf);
		}

		[Fact]
		public void LoadingScreenShowsItsHintOnlyWhenAsked()
		{
			Engine.NewScene();
			LoadingManagerComponent loading = new GameObject("Loading").AddComponent<LoadingManagerComponent>();
			Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
			Image image = canvas.gameObject.AddComponent<Image>();
			Engine.Fill(loading, "canvas_", canvas);
			Engine.Fill(loading, "image_", image);

			loading.StartLoading(true);
			Assert.True(canvas.enabled);
			Assert.Equal(Color.black, image.color);
			loading.FinishLoading();
			Assert.False(canvas.enabled);
			// Passing false must leave the canvas off.
			loading.StartLoading(false);
			Assert.False(canvas.enabled);
		}
	}
}
