/*
 * A chest that can be opened once per pool acquisition. Creation caches the renderer and Animator,
 * acquisition re-enables the chest and plays Idle, and opening plays Open, remembers who opened
 * it, and disables interaction. DropLoot is called separately and drops loot for that opener,
 * either in a random direction or roughly downward. Chests that need a soul get a minimap gizmo
 * when the indicator handler receives true, and that gizmo is removed on opening.
 */
using System;
using Valrarel.Pool;
using Priterix.Level;
using Priterix.Loot;
using UnityEngine;
using Priterix.Utilities;
using Valrarel.Utilities;
using Priterix.LevelGeneration.Link;

namespace Priterix.Objects
{
	public class ChestComponent : MonoBehaviour
	{
		private bool m_enabled;
		
		[SerializeField]
		private InGameInteractibleComponent interactible_component_;
		[SerializeField]
		private LootDropperComponent m_lootContainerComponent;
		private SpriteRenderer m_spriteRenderer;
		private Animator m_animator;
		
		[SerializeField]
		private bool drop_random_direction_ =	true;
		
		private MonoBehaviour drop_maker_;
		[SerializeField]
		private bool needs_soul_to_open;
		private MinimapGizmoComponent miniMapGizmo;
		
		public void OnCreated_EventHandler(object sender, object parameter)
		{
			m_spriteRenderer = GetComponent<SpriteRenderer>();
			m_animator = GetComponent<Animator>();
		}

		public void OnAcquired_EventHandler(object sender, object parameter)
		{
			drop_maker_ = null;
			m_enabled = true;
			interactible_component_.enabled = true;

			m_animator.Play("Idle");
		}
		protected void SetMinimapIndicator(object sender, object parameter)
		{
				if(needs_soul_to_open && (bool)parameter)
				{
						miniMapGizmo = PriterixUtility.AddGizmoToMinimap("Greater Chest", GizmoSpriteEnum.Chest, transform.position);	
				}
		}

		public void Open_EventHandler(object sender, object parameter)
		{
			if (!m_enabled)
			{
				return;
			}
			if(needs_soul_to_open)
			{
				PriterixUtility.RemoveGizmoFromMinimap(miniMapGizmo);
			}
			m_animator.Play("Open");
			// The opener is whatever MonoBehaviour came as the parameter, and any other type
			// leaves it null.
			drop_maker_ = parameter as MonoBehaviour;
			
			interactible_component_.enabled = false;
			
			m_enabled = false;
		}
		public void DropLoot()
		{
			// In the fixed mode x lies in -0.5 to 0.5 and y is -1, so the loot falls mostly
			// downward.
			m_lootContainerComponent.Drop(drop_maker_, drop_random_direction_ ? RandomUtility.GetRandomDirection() : new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), -1));
		}
	}
}
