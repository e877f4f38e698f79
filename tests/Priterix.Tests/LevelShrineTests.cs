using UnityEngine;
using UnityEngine.UI;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.Shrines;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using Xunit;

namespace Priterix.Tests
{
	// A shrine in a level's run: the Cave's first level's shrine of swiftness, used by the father with the
	// interaction key.
	public class LevelShrineTests
	{
		// The father walks to the shrine and presses E (once, at frame 10), then the frames run on.
		static void UseShrine(PlayerBase father, StatUpShrine shrine, int frames)
		{
			father.transform.position = shrine.transform.position;
			for (int frame = 0; frame < frames; ++frame)
			{
				Input.SetKey(KeyCode.E, frame == 10);
				Engine.Frames(1);
			}
		}

		[Fact]
		public void FatherUsesTheCaveShrineAndMovesFasterWhileItsNameAndIconShowAndItsMarkGoes()
		{
			// A seeded engine: the same layout each run (an event's room beside the start may take the father over).
			BootScene scene = Engine.StartInCave(7);
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				StatUpShrine shrine = Object.FindObjectOfType<StatUpShrine>();
				float speed = father.pStatsComponent.FindStat(StatEnum.MoveSpeed).GetValue();
				int added = 0;
				father.pShrineEffectController.on_add_ += effect => ++added;
				// Its room discovered, the shrine has its mark on the minimap, which goes when it is used.
				Transform gizmos = BootScene.Get<Transform>(Priterix.LevelGeneration.Link.MinimapComponent.sSingleton, "gizmos_parent_");
				Assert.NotNull(gizmos.Find("Shrine"));

				UseShrine(father, shrine, 40);
				Assert.Null(gizmos.Find("Shrine"));

				Text title = BootScene.Get<Text>(ScreenTextHUDComponent.sSingleton, "title_text_");
				Assert.Equal(1, added);
				Assert.Equal(speed + 2f, father.pStatsComponent.FindStat(StatEnum.MoveSpeed).GetValue());
				Assert.Equal("Shrine of Swiftness", title.text);
				Assert.True(title.color.a > 0f);
				Assert.False(shrine.GetComponentInChildren<InGameInteractibleComponent>().enabled);
				Image icon = BootScene.Get<Image>(BootScene.Get<PlayerHUDComponent[]>(UIParliament.sSingleton, "players_hud_")[0], "shrine_icon_");
				Assert.Same(shrine.pIcon, icon.sprite);
				Assert.True(icon.enabled);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The shrine's gift lasts its duration on the level's clock (ten seconds), then takes itself off, and the used shrine
		// gives nothing more.
		[Fact]
		public void ShrineEffectWearsOffAfterItsDurationAndTheShrineIsSpent()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				StatUpShrine shrine = Object.FindObjectOfType<StatUpShrine>();
				float speed = father.pStatsComponent.FindStat(StatEnum.MoveSpeed).GetValue();
				int removed = 0;
				father.pShrineEffectController.on_remove_ += effect => ++removed;

				UseShrine(father, shrine, 20);
				Engine.Frames(580);
				float late_speed = father.pStatsComponent.FindStat(StatEnum.MoveSpeed).GetValue();
				Engine.Frames(60);
				UseShrine(father, shrine, 20);

				Assert.Equal(speed + 2f, late_speed);
				Assert.Equal(1, removed);
				Assert.Equal(speed, father.pStatsComponent.FindStat(StatEnum.MoveSpeed).GetValue());
				Assert.False(BootScene.Get<Image>(BootScene.Get<PlayerHUDComponent[]>(UIParliament.sSingleton, "players_hud_")[0], "shrine_icon_").enabled);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
