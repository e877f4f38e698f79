using UnityEngine;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.CameraManager;
using Priterix.RenderOrder;
using Xunit;

namespace Priterix.Tests
{
	public class CameraTests
	{
		// The camera manager with its handle stack and the neutral shot at the bottom of it.
		static CameraManagerComponent MakeManager(out CameraHandle default_handle)
		{
			GameObject holder = new GameObject("Camera manager");
			CameraManagerComponent manager = holder.AddComponent<CameraManagerComponent>();
			default_handle = new GameObject("Default shot").AddComponent<CameraHandle>();
			CameraHandleStack stack = holder.AddComponent<CameraHandleStack>();
			Engine.Fill(stack, "default_handle_", default_handle);
			Engine.Fill(manager, "handle_stack_", stack);
			return manager;
		}

		[Fact]
		public void PushedShotIsActiveUntilItIsPopped()
		{
			Engine.NewScene();
			CameraHandle default_handle;
			CameraManagerComponent manager = MakeManager(out default_handle);
			CameraHandle shot = new GameObject("Boss shot").AddComponent<CameraHandle>();
			int activated = 0, deactivated = 0;
			shot.OnActivated += handle => ++activated;
			shot.OnDeactivated += handle => ++deactivated;
			Engine.Frames(1);

			shot.Push();
			Engine.Frames(1);
			Assert.Same(shot, manager.pHandleStack.pActiveHandle);
			Assert.Equal(1, activated);

			shot.Pop();
			Engine.Frames(1);
			Assert.Same(default_handle, manager.pHandleStack.pActiveHandle);
			Assert.Equal(1, deactivated);
		}

		[Fact]
		public void DisabledShotLeavesTheStackToTheOneBelow()
		{
			Engine.NewScene();
			CameraHandle default_handle;
			CameraManagerComponent manager = MakeManager(out default_handle);
			CameraHandle below = new GameObject("Room shot").AddComponent<CameraHandle>();
			CameraHandle top = new GameObject("Door shot").AddComponent<CameraHandle>();
			below.Push();
			top.Push();
			Assert.Equal(2, manager.pHandleStack.pStackCount);

			top.gameObject.SetActive(false);
			Engine.Frames(1);
			Assert.Same(below, manager.pHandleStack.pActiveHandle);
			Assert.Equal(1, manager.pHandleStack.pStackCount);
		}

		// At home, accept on the fireplace takes the family down to the den: the home's camera eases to the house's centre,
		// the passage's cutscene shows the den, where it stays; accept on the den's door takes it back up to the house.
		[Fact]
		public void HomeCameraGoesDownToTheDenAndBackUp()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Transform eye = CameraManagerComponent.sSingleton.pMainCameraEye.transform;
				Assert.InRange(eye.position.y, -0.5f, 0.5f);
				foreach (float floor in new[] { BootScene.kDenCenter.y, 0f })
				{
					Input.SetKey(KeyCode.E, true);
					Engine.Frames(1);
					Input.SetKey(KeyCode.E, false);
					Engine.Frames(120);
					Assert.InRange(eye.position.y, floor - 0.5f, floor + 0.5f);
				}
				Assert.Equal(Priterix.Home.ManorPartEnum.House, Priterix.Home.ManorComponent.sSingleton.pActiveWard);
			}
			finally
			{
				Input.SetKey(KeyCode.E, false);
				Engine.Quit(scene);
			}
		}

		// In the Cave, the level camera follows the father where he walks, and a hit's shake moves the eyes that show the
		// picture, which then settle back.
		[Fact]
		public void LevelCameraFollowsTheFatherAndAHitShakesItsEyes()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				CameraManagerComponent camera = CameraManagerComponent.sSingleton;
				Input.SetKey(KeyCode.RightArrow, true);
				Engine.Frames(30);
				Input.SetKey(KeyCode.RightArrow, false);
				Engine.Frames(90);
				Vector2 followed = father.pCameraFollowPointTransform.position;
				Assert.True(followed.x > 11f);
				Assert.InRange(((Vector2)camera.transform.position - followed).magnitude, 0f, 0.1f);

				// What the father's sword calls on a hit (its reach on the charger is the combat values' part).
				Transform eye = camera.pMainCameraEye.transform;
				Vector3 rest = eye.position;
				CameraShakeComponent.sSingleton.AttackShake(CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2f);
				Engine.Frames(3);
				Assert.NotEqual(rest, eye.position);
				Assert.Equal(rest.z, eye.position.z);
				Engine.Frames(60);
				Assert.Equal((Vector2)camera.transform.position, (Vector2)eye.position);
			}
			finally
			{
				Input.SetKey(KeyCode.RightArrow, false);
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void StaticOrderSetterSortsBySlotAndAddsItsLayer()
		{
			Engine.NewScene();
			GameObject sprite = new GameObject("Tree");
			SpriteRenderer renderer = sprite.AddComponent<SpriteRenderer>();
			SpriteRendererStaticOrderSetter setter = sprite.AddComponent<SpriteRendererStaticOrderSetter>();
			Engine.Fill(setter, "additive_value_", 2);

			setter.pSpriteOrderEnum = RenderOrderEnum.UNDER_EnemyCorpse;
			int base_order = renderer.sortingOrder;
			Assert.Equal(2 * 3000 + 2 * 100, base_order);

			setter.UpdateRandomRenderOrder();
			Assert.InRange(renderer.sortingOrder, base_order, base_order + 99);
		}
	}
}
