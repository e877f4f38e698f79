using UnityEngine;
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

		[Fact]
		public void TimedShakeMovesTheCameraThenSettlesBack()
		{
			Engine.NewScene();
			CameraShakeComponent shake = new GameObject("Eye").AddComponent<CameraShakeComponent>();
			Engine.Frames(1);
			Vector3 rest = shake.transform.localPosition;

			shake.Shake(CameraShakeTypeEnum.Random, 0.5f, 0.5f);
			Engine.Frames(3, 0.05f);
			Assert.NotEqual(rest, shake.transform.localPosition);
			Assert.Equal(rest.z, shake.transform.localPosition.z);

			Engine.Frames(20, 0.05f);
			Assert.Equal(rest, shake.transform.localPosition);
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
