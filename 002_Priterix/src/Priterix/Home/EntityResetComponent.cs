/*
 * Restores an entity to its default home look. It switches the master render order calculator to
 * Home mode with the configured floor value, makes the entity visible, and enables its main and
 * shadow renderers in white with the shadow recentred. It also turns mirroring off and disables
 * the listed extra renderers. Reset has an event-handler signature and ignores both arguments; the
 * getters expose the configured fields.
 */
using UnityEngine;
using Priterix.RenderOrder;
using Priterix.Narrative;

namespace Priterix.Home
{
	/// <summary>
	/// Reset relies on this attribute, because it fetches EntityComponent without a null check.
	/// </summary>
	[RequireComponent(typeof(EntityComponent))]
	public class EntityResetComponent : MonoBehaviour
	{
		#region Serialized Members
		[SerializeField]
		private SpriteRenderer[] deactive_sprite_renderers_;

		[SerializeField]
		private YBasedRenderOrderCalculator master_render_order_calculator_;

		[SerializeField]
		private float render_order_reset_value_;

		[SerializeField]
		private SpriteRendererMirror mirror_component_;
		#endregion

		#region Public Functions

		public void Reset( object sender, object parameter )
		{
			// Each optional reference is null-checked, so an empty inspector field is skipped
			// rather than failing the reset.
			if( master_render_order_calculator_ != null )
			{
				master_render_order_calculator_.pMode = YBasedRenderOrderModeEnum.Home;
				master_render_order_calculator_.pFloorNumber = render_order_reset_value_;
			}

			var entity = GetComponent<EntityComponent>();

			entity.SetVisibility( true, true, false );
			
			var main_renderer = entity.pMainRenderer;
			
			if( main_renderer != null )
			{
				main_renderer.enabled = true;
				main_renderer.color = Color.white;
			}
			
			var shadow_renderer = entity.pShadowSpriteRenderer;
			
			if( shadow_renderer != null )
			{
				shadow_renderer.enabled = true;
				// Puts the shadow back on the entity's origin.
				shadow_renderer.transform.localPosition = Vector2.zero;
				shadow_renderer.color = Color.white;
			}

			if( mirror_component_ != null )
			{
				mirror_component_.pIsMirror = false;
			}

			if( deactive_sprite_renderers_ != null )
			{
				// Array entries are not null-checked individually; every listed renderer is
				// switched off.
				for( int i = 0; i < deactive_sprite_renderers_.Length; i++ )
				{
					deactive_sprite_renderers_[ i ].enabled = false;
				}
			}
		}
		#endregion

		#region Get - Set
		public SpriteRenderer[] pDeactiveSpriteRenderes { get { return deactive_sprite_renderers_; } }

		public YBasedRenderOrderCalculator pMasterRenderOrderCalculator { get { return master_render_order_calculator_; } }

		public float pRenderOrderResetValue { get { return render_order_reset_value_; } }

		public SpriteRendererMirror pMirrorComponent { get { return mirror_component_; } }
		#endregion
	}
}
