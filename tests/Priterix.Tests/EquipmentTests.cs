using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Player;
using Priterix.UI;
using Priterix.Workshop;
using UnityEngine;
using Xunit;

namespace Priterix.Tests
{
	// The equipment of the character select, worn in the run that its play button starts.
	public class EquipmentTests
	{
		// The Ring of Alteration (crafted once in the workshop) put in the father's first slot: in the Cave a guard's health
		// globe raises his damage by the ring's factor for its time (the items table's row 2 at level 1: 1.5, 5 seconds), then
		// it falls back; the run's end gives the ring back to the pool.
		[Fact]
		public void RingChosenInTheCharacterSelectRaisesTheDamageAfterAGlobeForItsTimeThroughTheRun()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				SchematicInventoryItemAsset schematic = LootStaticDataContainer.sSingleton.pSchematicInventoryItemAsset[1];
				schematic.pItemLevel = 1;
				GameFlowInterface.Scenes.Home.ShowCharacterSelectionMenu(MortaPlacesEnum.Cave);
				CharacterEquipmentSlotsManager.sSingleton.StartJoysticSelection(schematic);
				CharacterEquipmentSlotsManager.sSingleton.pSlots[0].Selected();
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				RingOfAlterationItemComponent ring = father.GetComponentInChildren<RingOfAlterationItemComponent>();
				float before = father.GetPrimaryAttackDamageStat().GetValue();
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(father.transform, door.transform.position + new Vector3(-2f, -4f, 0f));
				Engine.Frames(200);
				Input.SetKey(KeyCode.Mouse0, true);
				Engine.Frames(1);
				Input.SetKey(KeyCode.Mouse0, false);
				Engine.Frames(80);
				float after_globe = father.GetPrimaryAttackDamageStat().GetValue();
				Engine.Frames(330);
				float later = father.GetPrimaryAttackDamageStat().GetValue();
				// Given up (the pause menu's return-home button), then home (the session end window's).
				GameFlowInterface.Scenes.GoToHome();
				Engine.Frames(30);
				GameFlowInterface.Scenes.GoToHome();
				Engine.Frames(30);

				Assert.Equal(50f, before);
				Assert.Equal(75f, after_globe);
				Assert.Equal(50f, later);
				Assert.False(ring.gameObject.activeInHierarchy);
				Assert.Null(ring.transform.parent.GetComponent<PlayerBase>());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
