/*
 * Static helpers that connect gameplay events to pooled prefabs: corpse swapping and throwing,
 * delayed enemy spawning, sprite and occlusion objects, minimap gizmos, blood, dark, spark and
 * debris effects, weapon hit cooldowns, a tutorial flag and room reveals. Most helpers follow one
 * pattern: acquire an instance from a prefab handle or the object pool, fetch a component on it
 * and initialize it. The effect components handle the object from then on. The Throw overloads are
 * the shared path: particle and corpse helpers build a visual object and hand its transform to a
 * throw effect. Corpses are parented under a lazily created container and recorded in the game
 * manager's corpse list. The helpers read several singletons (cargo, VFX and material data, game
 * manager, minimap, exploration loader), so these must exist before the helpers are called.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Utilities;

using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Exploration;
using Priterix.LevelGeneration.Link;
using Priterix.MaterialsAndShaders;
using Priterix.UI;
using Priterix.VFX;
using Priterix.VFX.Blood;
using Priterix.VFX.Throw;

namespace Priterix.Utilities
{
	/// <summary>
	/// Exposes the static reveal helpers as instance methods marked [EventTarget], so they can be
	/// wired up from the event system on a scene object.
	/// </summary>
	public class PriterixUtilityComponent : MonoBehaviour
	{
		[EventTarget]
		public void RevealAll()
		{
			PriterixUtility.RevealAll();
		}
		[EventTarget]
		public void RevealPlayerRoom()
		{
			PriterixUtility.RevealPlayerRoom();
		}
	}

}
namespace Priterix.Utilities
{
	

	public static class UIUtility
	{
		public static class WorldSpace
		{
			/// <summary>
			/// Acquires an icon prefab instance and initializes it with the sprite and an empty
			/// label. It then registers the icon's transform with the world-space canvas under the
			/// given controller.
			/// </summary>
			public static void AddIcon(IWorldSpaceUIController controller, Sprite image_sprite)
			{
				var ui = UIStaticDataContainer.sSingleton.pIconUIPrefabHandle.AcquireInstance();
				var icon_ui = ui.GetComponent<WorldSpaceIconUIComponent>();
				icon_ui.InitializeUI(image_sprite, string.Empty);

				WorldSpaceCanvas.sSingleton.AddItem(controller, icon_ui.transform);
			}
			/// <summary>
			/// Uses a fresh clickable-area instance from its prefab handle, then follows the same
			/// path as the overload that takes an existing object.
			/// </summary>
			public static void AddClickableArea(IWorldSpaceClickableAreaUIController controller)
			{
				var ui = UIStaticDataContainer.sSingleton.pClickableAreaUIPrefabHandle.AcquireInstance();

				AddClickableArea(controller, ui);
			}

			/// <summary>
			/// The object must carry a WorldSpaceClickableAreaUIComponent. The same controller is
			/// used both to initialize it and as the canvas key it is registered under.
			/// </summary>
			public static void AddClickableArea(IWorldSpaceClickableAreaUIController controller, GameObject image_object)
			{
				var area_info_ui = image_object.GetComponent<WorldSpaceClickableAreaUIComponent>();
				area_info_ui.InitializeUI(controller);

				WorldSpaceCanvas.sSingleton.AddItem(controller, area_info_ui.transform);
			}
		}
	}

}
namespace Priterix.Utilities
{
    public static class PriterixUtility
    {
        private const string kIsFirstTutorialWatchedRecordName = "IsFirstTutorialWatched";
        /// <summary>
        /// Scratch map reused by every call to avoid allocating. It is cleared at the start of each
        /// call, so calls must not overlap.
        /// </summary>
        private static Dictionary<Tile, float> targeting_influences_map_;
        /// <summary>
        /// Scores tiles by enemy density inside a view cone. Each on-screen enemy within max_angle
        /// degrees of direction, seen from position, adds 1 to every tile within radius of that
        /// enemy. The highest-scoring tile is returned. For example, if enemies A and B are both in
        /// the cone, a tile near both scores 2 and beats tiles near only one of them. Ties go to
        /// whichever tile the dictionary enumerates first.
        /// </summary>
        public static Tile GetMostDenseTileRadial(Vector2 position, Vector2 direction, float max_angle, float radius)
        {
            if (targeting_influences_map_ == null) { targeting_influences_map_ = new Dictionary<Tile, float>(); } else { targeting_influences_map_.Clear(); }
            var enemies = EnemyBase.GetOnScreenEnemies();
            for (int i = 0; i < enemies.Count; i++)
            {
                // Vector2.Angle is unsigned (0 to 180 degrees), so max_angle is the half-width of
                // the cone: a value of 30 accepts enemies up to 30 degrees to either side.
                if (Vector2.Angle(direction, (Vector2)enemies[i].transform.position - position) < max_angle)
                {
                    var tiles_around_position = Architect.GetTilesAroundPosition(enemies[i].transform.position, radius);
                    for (int j = 0; j < tiles_around_position.Count; j++)
                    {
                        if (targeting_influences_map_.ContainsKey(tiles_around_position[j])) { targeting_influences_map_[tiles_around_position[j]] += 1; }
                        else { targeting_influences_map_[tiles_around_position[j]] = 1; }
                    }
                }
            }
            var enumerator = targeting_influences_map_.GetEnumerator();
            Tile tile = null;
            // With a start of 0 and a strict comparison, any counted tile beats the start. If no
            // enemy falls in the cone, the map is empty and null is returned.
            float heightest = 0;
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value > heightest) { heightest = enumerator.Current.Value; tile = enumerator.Current.Key; }
            }
            return tile;
        }
        /// <summary>
        /// Shared parent for corpse objects, created lazily. Unity's overloaded null check treats a
        /// destroyed object as null, so the container is rebuilt on the next call after it is
        /// destroyed.
        /// </summary>
        private static GameObject sCorpseContainer;
        private static void UpdateCorpseContainerGameObject()
        {
            if (sCorpseContainer == null)
            {
                sCorpseContainer = new GameObject("Corpse Container");

                // The container is placed under the Matrix singleton when one exists; otherwise it
                // stays at the scene root.
                var matrix = Matrix.sSinglton;
                if (matrix != null)
                    sCorpseContainer.transform.SetParent(matrix.transform);
            }
        }
        /// <summary>
        /// Replaces the enemy with a static corpse sprite drawn with the enemy corpse material. It
        /// then records the corpse, with the enemy's character enum, in the game manager's corpse
        /// list.
        /// </summary>
        public static void SwapEnemyWithCorpse(GameObject game_object, bool seperate_before_pool, EnemyCharacterEnum enemy_character_enum, Sprite corpse_sprite, string sorting_layer_name, RenderOrderEnum sprite_order_enum, Vector2 position, Quaternion rotation)
        {
            var game_object_corpse = SwapWithCorpse(game_object, seperate_before_pool, corpse_sprite, sorting_layer_name, sprite_order_enum, position, rotation, MaterialStaticDataContainer.sSingleton.pEnemyCorpseMaterial);
            GameManagerComponent.sSingleton.pEnemyCorpses.Add(new EnemyCorpseData(enemy_character_enum, game_object_corpse));
        }
        /// <summary>
        /// Builds a pooled sprite object with a static render order at the given world position and
        /// rotation, under the corpse container. The container must exist before this
        /// initialization, which is why UpdateCorpseContainerGameObject runs first. The returned
        /// object is the corpse, not the original.
        /// </summary>
        public static GameObject SwapWithCorpse(GameObject game_object, bool seperate_before_pool, Sprite corpse_sprite, string sorting_layer_name, RenderOrderEnum sprite_order_enum, Vector2 position, Quaternion rotation, Material material = null)
        {
            UpdateCorpseContainerGameObject();

            var object_pool = ObjectPool.sSingleton;
            var game_object_corpse = object_pool.AcquireInstance(Priterix.Castle.CargoComponent.sSingleton.pSpriteObjectPrefabHandle);

            var component = game_object_corpse.GetComponent<SpriteObjectComponent>();

            component.InitializeWithStaticRenderOrder(corpse_sprite, sorting_layer_name, sprite_order_enum, Color.white, sCorpseContainer.transform, position, rotation, false, false, false, material);

            // The original object goes back to the pool only after the corpse is built, and
            // seperate_before_pool is forwarded unchanged to the pool.
            object_pool.ReleaseInstance(game_object, seperate_before_pool);

            return game_object_corpse;
        }

        /// <summary>
        /// Initializes a throwable corpse with the throw effect's material and the enemy's
        /// colour-grade LUT, then throws it from the enemy's position. The corpse is recorded and
        /// the enemy's GameObject is released right away. EnteredDeadState and the reparenting
        /// happen later, in the throw's end callback.
        /// </summary>
        public static GameObject ThrowEnemyCorpse(EnemyBase enemy, EnemyCorpseThrowHandle enemy_corpse_throw_effect, Vector2 direction)
        {
            UpdateCorpseContainerGameObject();

            var corpse_gameobject = VFXStaticDataContainer.sSingleton.pEnemyThrowableCorpsePrefab.AcquireInstance();

            var central_component = corpse_gameobject.GetComponent<Priterix.VFX.Corpse.EnemyCorpseComponent>();
            central_component.Initialize(enemy_corpse_throw_effect.pCorpseMaterial, enemy.pColorGradeLUT);

            // Angle jitter is 45 degrees each way, so the corpse lands within a 90 degree fan
            // around direction. The length multiplier ranges 0.85 to 1.15 and the height 0.85 to
            // 1.15.
            Throw(
                enemy_corpse_throw_effect,
                corpse_gameobject.transform,
                enemy.transform.position,
                direction,
                45f,
                1f,
                0.15f,
                1f,
                0.15f,
                (throw_effect) =>
                {
                    enemy.EnteredDeadState();
                    // worldPositionStays is true, so the corpse keeps the spot where the throw
                    // ended while moving under the container.
                    corpse_gameobject.transform.SetParent(sCorpseContainer.transform, true);
                });

            GameManagerComponent.sSingleton.pEnemyCorpses.Add(new EnemyCorpseData(enemy.pEnemyCharacterEnum, corpse_gameobject));
            GameObjectUtility.Release(enemy.gameObject, true);
            return corpse_gameobject;
        }
        /// <summary>
        /// The enemy is acquired and placed inactive, and a spawn effect plays at the same
        /// position. The enemy is activated only in the effect's callback. The returned EnemyBase
        /// is therefore still inactive when this method returns.
        /// </summary>
        public static EnemyBase SpawnEnemyWithEffect(IInstantiator enemy_prefab_handle, Vector2 position)
        {
            GameObject game_object = enemy_prefab_handle.AcquireInstance();
            game_object.SetActive(false);
            game_object.transform.position = position;
            var cargo = Priterix.Castle.CargoComponent.sSingleton;
            var spawn_effect_prefab_handle = cargo.pEnemySpawnEffect;
            var spawn_effect = spawn_effect_prefab_handle.AcquireInstance();
            var effect_component = spawn_effect.GetComponent<SpawnEffectComponent>();
            effect_component.InitializeEffect(position,
                () =>
                {
                    game_object.SetActive(true);
                });

            return game_object.GetComponent<EnemyBase>();
        }
        /// <summary>
        /// Acquires a named pooled sprite object and forwards every argument to its dynamic render
        /// order initialization. It returns the transform so callers can keep moving the sprite.
        /// </summary>
        public static Transform CreateSpriteObjectWithDynamicRenderOrder(string name, Sprite sprite, RenderOrderEnum render_order, bool update_dynamic_render_order, Vector2 dynamic_render_order_offset, Color color, Transform parent_transform, Vector2 local_position, Quaternion rotation, bool set_local_rotation, bool flip_x, bool flip_y, Material material = null, bool use_discovery_texture = false)
        {
            var cargo = Priterix.Castle.CargoComponent.sSingleton;
            var game_object = cargo.pSpriteObjectPrefabHandle.AcquireInstance(name, false);
            var component = game_object.GetComponent<SpriteObjectComponent>();
            component.InitializeWithDynamicRenderOrder(sprite, render_order, update_dynamic_render_order, dynamic_render_order_offset, color, parent_transform, local_position, rotation, set_local_rotation, flip_x, flip_y, material, use_discovery_texture);

            return game_object.transform;
        }

        /// <summary>
        /// Same as the dynamic variant, but the sprite uses a fixed sorting layer and render order
        /// instead.
        /// </summary>
        public static Transform CreateSpriteObjectWithStaticRenderOrder(string name, Sprite sprite, string sorting_layer_name, RenderOrderEnum render_order, Color color, Transform parent_transform, Vector2 local_position, Quaternion rotation, bool set_local_rotation, bool flip_x, bool flip_y, Material material = null, bool use_discovery_texture = false)

        {
            var cargo = Priterix.Castle.CargoComponent.sSingleton;
            var game_object = cargo.pSpriteObjectPrefabHandle.AcquireInstance(name, false);
            var component = game_object.GetComponent<SpriteObjectComponent>();
            component.InitializeWithStaticRenderOrder(sprite, sorting_layer_name, render_order, color, parent_transform, local_position, rotation, set_local_rotation, flip_x, flip_y, material, use_discovery_texture);

            return game_object.transform;
        }

        /// <summary>
        /// Builds an overlay that mirrors source. Its SpriteRendererMaster is pointed at the source
        /// renderer, and its material is chosen by mode. It is parented to the source at local
        /// origin so it follows the source.
        /// </summary>
        public static Transform CreateOcclusionLayer(SpriteRenderer source, OcclusionMode mode)
        {
            var go = ((InstantiatorHandle)Priterix.Castle.CargoComponent.sSingleton.pOcclusionLayerPrefab).AcquireInstance();
            Transform transform = go.transform;
            var updater = go.GetComponent<SpriteRendererMaster>();
            updater.pSourceSpriteRenderer = source;
            var renderer = go.GetComponent<SpriteRenderer>();
            renderer.material = Priterix.Castle.CargoComponent.sSingleton.GetOcclusionMaterial(mode);

            transform.SetParent(source.transform);
            transform.localPosition = Vector3.zero;

            return transform;
        }

        /// <summary>
        /// Adds a gizmo only when a minimap exists, using the current link pass parameters to
        /// create it, pick its sprite, and set scale 1 and the position. Without a minimap it
        /// returns null and sets parameters to null. The out value lets the colour overloads reuse
        /// the same parameters asset.
        /// </summary>
        public static MinimapGizmoComponent AddGizmoToMinimap(string gizmo_name, GizmoSpriteEnum gizmo_enum, Vector2 position, out LinkParametersAsset parameters)
        {
            if (MinimapComponent.sSingleton != null)
            {
                var data_loader = LinkMatrixPassDataLoader.GetCurrent();
                parameters = data_loader.pParameters;
                var gizmo = parameters.CreateGizmo(gizmo_name);
                var sprite = parameters.GetGizmoSprite(gizmo_enum);

                MinimapComponent.sSingleton.AddGizmo(gizmo);
                gizmo.SetSprite(sprite);
                gizmo.SetScale(1.0f);
                gizmo.SetPosition(position);

                return gizmo;
            }
            else
            {
                parameters = null;
                return null;
            }
        }
        /// <summary>
        /// Convenience form that discards the parameters asset.
        /// </summary>
        public static MinimapGizmoComponent AddGizmoToMinimap(string gizmo_name, GizmoSpriteEnum gizmo_enum, Vector2 position)
        {
            LinkParametersAsset parameters;
            return AddGizmoToMinimap(gizmo_name, gizmo_enum, position, out parameters);
        }
        /// <summary>
        /// The colour is applied only when a gizmo was created, because parameters is null
        /// otherwise.
        /// </summary>
        public static MinimapGizmoComponent AddGizmoToMinimap(string gizmo_name, GizmoSpriteEnum gizmo_enum, GizmoColorEnum color_enum, Vector2 position, out LinkParametersAsset parameters)
        {
            var gizmo = AddGizmoToMinimap(gizmo_name, gizmo_enum, position, out parameters);
            if (gizmo != null)
            {
                var color = parameters.GetGizmoColor(color_enum);
                gizmo.SetColor(color);
            }

            return gizmo;
        }
        public static MinimapGizmoComponent AddGizmoToMinimap(string gizmo_name, GizmoSpriteEnum gizmo_enum, GizmoColorEnum color_enum, Vector2 position)
        {
            LinkParametersAsset parameters;
            return AddGizmoToMinimap(gizmo_name, gizmo_enum, color_enum, position, out parameters);
        }
        /// <summary>
        /// Does nothing when there is no minimap, so it is harmless after the minimap is gone.
        /// </summary>
        public static void RemoveGizmoFromMinimap(MinimapGizmoComponent gizmo)
        {
            if (MinimapComponent.sSingleton != null)
                MinimapComponent.sSingleton.RemoveGizmo(gizmo);
        }

        /// <summary>
        /// Plain throw: the values reach ThrowEffect.Initialize without any randomness.
        /// </summary>
        public static void Throw(PrefabHandle throw_effect_prefab, Transform target_transform, Vector2 start_point, Vector2 normalized_direction, float length_multiplier = 1f, float height = 1f, ThrowEffectDelegate end_callback = null)
        {
            var instance = throw_effect_prefab.AcquireInstance();

            var effect = instance.GetComponent<ThrowEffect>();
            effect.Initialize(target_transform, start_point, normalized_direction, length_multiplier, height, end_callback);
        }
        /// <summary>
        /// Randomized throw. The angle jitter is in degrees; the length and height jitters are
        /// added to their base values. For example, direction (1,0) with a tolerance of 45 gives an
        /// atan2 of 0 radians plus up to ±0.785 radians, so the final direction is within 45
        /// degrees of +x. A length multiplier of 1 with a tolerance of 0.2 gives 0.8 to 1.2.
        /// </summary>
        public static void Throw(PrefabHandle throw_effect_prefab, Transform target_transform, Vector2 start_point, Vector2 normalized_direction, float angle_random_tolerance, float length_multiplier, float length_multiplier_random_tolerance, float height, float height_random_tolerance, ThrowEffectDelegate end_callback = null)
        {
            var instance = throw_effect_prefab.AcquireInstance();

            var effect = instance.GetComponent<ThrowEffect>();

            // Atan2 returns radians while the tolerance is in degrees, hence the Deg2Rad
            // conversion before adding.
            float angle = Mathf.Atan2(normalized_direction.y, normalized_direction.x);
            angle += Mathf.Deg2Rad * UnityEngine.Random.Range(-angle_random_tolerance, angle_random_tolerance);
            Vector2 direction = MathUtility.RadianToVector(angle);

            float actual_height = height + UnityEngine.Random.Range(-height_random_tolerance, height_random_tolerance);
            float actual_length_multiplier = length_multiplier + UnityEngine.Random.Range(-length_multiplier_random_tolerance, length_multiplier_random_tolerance);
            effect.Initialize(target_transform, start_point, direction, actual_length_multiplier, actual_height, end_callback);
        }
        /// <summary>
        /// Acquires a blink effect and hands it the material property setter whose values it will
        /// animate.
        /// </summary>
        public static void Blink(PrefabHandle blink_effect_prefab, MaterialPropertyBlockSetterComponent material_medium)
        {
            var blink_effect = blink_effect_prefab.AcquireInstance();
            var effect = blink_effect.GetComponent<BlinkEffectComponent>();
            effect.Blink(material_medium);
        }

        /// <summary>
        /// Throws a single debris sprite within 60 degrees either side of the direction. The length
        /// multiplier is 0.8 to 1.2 and the height 0.7 to 1.3.
        /// </summary>
        public static void ThrowDestructibleParticle(Sprite sprite, Vector2 start_point, Vector2 normalized_direction)
        {
            var particle = VFXStaticDataContainer.sSingleton.pDestructibleParticlePrefab.AcquireInstance();
            var particle_component = particle.GetComponent<Priterix.VFX.Destructible.DestructibleParticleComponent>();
            particle_component.Initialize(sprite);

            Throw(
                    VFXStaticDataContainer.sSingleton.pDestructibleShortThrowEffect,
                    particle_component.transform,
                    start_point,
                    normalized_direction,
                    60f,
                    1f,
                    0.2f,
                    1f,
                    0.3f);
        }
        public static void HitBloodParticle(Vector2 start_point, Vector2 normalized_direction, Color splash_color, Color particle_color, Color drop_color, float damage_value, bool is_critical, Transform splashBloodPos)
        {
            float MAX_DAMAGE = 7;
            float MIN_DAMAGE = 3;

            // Maps damage into 0..1: damage of 3 or less gives 0, 7 or more gives 1, and 5 gives
            // 0.5.
            float t = Mathf.Clamp(Mathf.InverseLerp(MIN_DAMAGE, MAX_DAMAGE, damage_value), 0f, 1f);

            // count is a float, and the loop runs while i < count. A count from 1.6 to 2.0 yields
            // 2 particles, and above 2.0 yields 3. After the critical ×1.5, the range 2.4 to 4.35
            // yields 3 to 5.
            float count = UnityEngine.Random.Range(1.6f, 2.9f);

            float length_multiplier = Mathf.Lerp(50f, 30f, t);
            float height = Mathf.Lerp(0.1f, 0.5f, t);
            float heigth_tolerance = Mathf.Lerp(.1f, .05f, t);
            float length_tolerance = Mathf.Lerp(1f, 2f, t);
            float angle_tolerance = Mathf.Lerp(0.3f, 1f, t);

            if (is_critical)
            {
                count *= 1.5f;
                length_multiplier *= 0.8f;
                height *= 1.2f;
                length_tolerance *= 1.2f;
            }

            // One splash per hit, attached to splashBloodPos, before the flying particles are
            // spawned.
            SplashBlood(splashBloodPos, normalized_direction, splash_color);
            for (int i = 0; i < count; i++)
            {
                // Each particle is a spawner initialized with both the particle and drop colours,
                // and is thrown from start_point.
                var particle = VFXStaticDataContainer.sSingleton.pBloodParticleSpawnerPrefab.AcquireInstance();
                var particle_component = particle.GetComponent<BloodParticleSpawnerComponent>();
                particle_component.Initialize(particle_color, drop_color);

                Throw(
                        VFXStaticDataContainer.sSingleton.pBloodParticleThrowEffect,
                        particle.transform,
                        start_point,
                        normalized_direction,
                        length_multiplier,
                        height,
                        heigth_tolerance,
                        length_tolerance,
                        angle_tolerance);
            }
        }

        /// <summary>
        /// Picks one random sprite from the list and throws it as a single debris particle.
        /// </summary>
        public static void ThrowDestructibleParticle(List<Sprite> sprites, Vector2 start_point, Vector2 normalized_direction)
        {
            ThrowDestructibleParticle(RandomUtility.GetRandomItem(sprites), start_point, normalized_direction);
        }

        /// <summary>
        /// Critical hits use the critical spark prefab; others use the hit spark prefab. Both paths
        /// read CriticalSparkComponent, so both prefabs must carry it.
        /// </summary>
        public static void HitSparkEffect(Transform critical_effect_transform, Vector2 normalized_direction, bool is_critical, Color color)
        {
            if (is_critical) { CriticalSparkEffect(critical_effect_transform, normalized_direction, color); }
            else
            {
                var critical_spark_instance = VFXStaticDataContainer.sSingleton.pHitSparkPrefab.AcquireInstance();
                critical_spark_instance.transform.position = critical_effect_transform.position;
                var critical_component = critical_spark_instance.GetComponent<Priterix.VFX.HitEffect.CriticalSparkComponent>();
                critical_component.Initialize(normalized_direction, color);
            }
        }
        public static void CriticalSparkEffect(Transform critical_effect_transform, Vector2 normalized_direction, Color color)
        {
            var critical_spark_instance = VFXStaticDataContainer.sSingleton.pCriticalSparkPrefab.AcquireInstance();
            critical_spark_instance.transform.position = critical_effect_transform.position;
            var critical_component = critical_spark_instance.GetComponent<Priterix.VFX.HitEffect.CriticalSparkComponent>();
            critical_component.Initialize(normalized_direction, color);
        }

        /// <summary>
        /// The drop is rotated about Z so its x-axis points along direction. For example, direction
        /// (0,1) gives atan2 = π/2, which is 90 degrees.
        /// </summary>
        public static void DropBlood(Vector2 position, Vector2 direction, Color color)
        {
            var instance = VFXStaticDataContainer.sSingleton.GetRandomBloodDrop().AcquireInstance();
            var component = instance.GetComponent<Priterix.VFX.Blood.BloodDropComponent>();
            component.Initialize(color);

            instance.transform.position = position;
            instance.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }

        /// <summary>
        /// Setting parent keeps the world position, so localPosition is reset afterwards to place
        /// the splash on transform_ itself. The splash then follows that transform.
        /// </summary>
        public static void SplashBlood(Transform transform_, Vector2 normalized_direction, Color color)
        {
            var instance = VFXStaticDataContainer.sSingleton.pBloodSplashPrefab.AcquireInstance();
            instance.transform.parent = transform_;
            instance.transform.localPosition = Vector2.zero;
            var component = instance.GetComponent<Priterix.VFX.Blood.BloodSplashComponent>();
            component.Initialize(normalized_direction, color);
        }

        /// <summary>
        /// Places a dark drop at the position with no colour or rotation setup.
        /// </summary>
        public static void DropDark(Vector2 position)
        {
            var instance = VFXStaticDataContainer.sSingleton.pDarkDropPrefab.AcquireInstance();
            instance.transform.position = position;
        }

        /// <summary>
        /// Dark counterpart of the blood hit; the splash reuses SplashBlood in black. For example,
        /// t = 0.5 gives count 3.5, which runs i = 0..3 for 4 particles. A critical hit doubles
        /// this to 7 particles.
        /// </summary>
        public static void HitDarkParticle(Vector2 start_point, Vector2 normalized_direction, float damage_value, bool is_critical, Transform splash_transform)
        {
            float MAX_DAMAGE = 7;
            float MIN_DAMAGE = 3;

            float t = Mathf.Clamp(Mathf.InverseLerp(MIN_DAMAGE, MAX_DAMAGE, damage_value), 0f, 1f);

            float count = Mathf.Lerp(2, 5, t);

            float length_multiplier = 30;
            float height = 1f;
            float tolerance = 0.5f;
            float angle_tolerance = Mathf.Lerp(1f, 2f, t);

            if (is_critical)
            {
                count *= 2;
            }

            SplashBlood(splash_transform, normalized_direction, Color.black);

            for (int i = 0; i < count; i++)
            {
                var particle = VFXStaticDataContainer.sSingleton.pDarkParticlePrefab.AcquireInstance();

                Throw(
                        VFXStaticDataContainer.sSingleton.pDarkParticleThrowEffectPrefab,
                        particle.transform,
                        start_point,
                        normalized_direction,
                        length_multiplier,
                        height,
                        tolerance,
                        angle_tolerance, 0);
            }
        }

        /// <summary>
        /// Splits a corpse into upper and lower parts thrown from start_point. Each part gets its
        /// own direction within ±45 degrees of one random base direction, so the halves travel
        /// roughly the same way but can diverge by up to 90 degrees. Each throw uses a length of
        /// 0.5 to 1.5 and a height of 2 to 3.
        /// </summary>
        public static void ThrowCorpseParts(Vector2 start_point, Priterix.VFX.CorpsePart.CorpsePartAsset corpse_part_asset, Color blood_splash_color)
        {
            Vector2 direction = RandomUtility.GetRandomDirection();
            float max_angle = 45;
            // Rotating by a Z-axis quaternion turns the 2D direction within the plane; the result
            // is normalized before use.
            Vector2 m = (Vector2)(Quaternion.Euler(0, 0, UnityEngine.Random.Range(-max_angle, max_angle)) * direction).normalized;
            Vector2 n = (Vector2)(Quaternion.Euler(0, 0, UnityEngine.Random.Range(-max_angle, max_angle)) * direction).normalized;

            var corpse_instance1 = VFXStaticDataContainer.sSingleton.pEnemyCorpsePartPrefab.AcquireInstance();
            var central_component1 = corpse_instance1.GetComponent<Priterix.VFX.CorpsePart.CorpsePartComponent>();
            central_component1.Initialize(MaterialStaticDataContainer.sSingleton.pEnemyCorpseMaterial, corpse_part_asset.pUpperPartInAir, corpse_part_asset.pUpperPartOnGround, blood_splash_color, true);
            Throw(
                VFXStaticDataContainer.sSingleton.pEnemyCorpseUpperPartThrowEffectPrefab,
                corpse_instance1.transform,
                start_point,
                m,
                UnityEngine.Random.Range(0.5f, 1.5f),
                UnityEngine.Random.Range(2f, 3f));

            var corpse_instance2 = VFXStaticDataContainer.sSingleton.pEnemyCorpsePartPrefab.AcquireInstance();
            var central_component2 = corpse_instance2.GetComponent<Priterix.VFX.CorpsePart.CorpsePartComponent>();
            central_component2.Initialize(MaterialStaticDataContainer.sSingleton.pEnemyCorpseMaterial, corpse_part_asset.pLowerPartInAir, corpse_part_asset.pLowerPartOnGround, blood_splash_color, false);
            Throw(
                VFXStaticDataContainer.sSingleton.pEnemyCorpseLowerPartThrowEffectPrefab,
                corpse_instance2.transform,
                start_point,
                n,
                UnityEngine.Random.Range(0.5f, 1.5f),
                UnityEngine.Random.Range(2f, 3f));
        }

        /// <summary>
        /// Applies an effect package with a per-collider cooldown of 0.75 seconds of level time.
        /// The two ref lists are parallel: entry i in the times list belongs to entry i in the
        /// colliders list. Only the first colliders_count entries of colliders are read, and a null
        /// predicate accepts all of them. For example, a hit at 10.0 applies, one at 10.5 is
        /// ignored, and one at 10.8 applies and stores 10.8. Entries are never removed here.
        /// </summary>
        public static void WeaponDamage(ref List<Collider2D> invincible_colliders, ref List<float> invincible_colliders_time, Collider2D[] colliders, int colliders_count, Predicate<Collider2D> predicate, EffectAssetPackage effect_package, EffectAdapterDelegate effect_adapter)
        {
            for (int i = 0; i < colliders_count; i++)
            {
                var collider = colliders[i];

                if (predicate == null || predicate(collider))
                {
                    var index = invincible_colliders.IndexOf(collider);
                    bool is_valid = false;
                    if (index == -1)
                    {
                        // Both lists are appended together, which keeps their indices aligned.
                        invincible_colliders.Add(collider);
                        invincible_colliders_time.Add(Time.pLevel.pTime);
                        is_valid = true;
                    }
                    else if (Time.pLevel.pTime - invincible_colliders_time[index] >= 0.75f)
                    {
                        invincible_colliders_time[index] = Time.pLevel.pTime;
                        is_valid = true;
                    }

                    if (is_valid)
                    {
                        // The collider must have an EffectReceiver on its own transform for the
                        // effect to be applied.
                        var received = collider.transform.GetComponent<EffectReceiver>();
                        received.ApplyEffectPackage(effect_package, effect_adapter);
                    }
                }
            }
        }

        /// <summary>
        /// Same cooldown rule as the batch version, for a single collider and without a predicate.
        /// </summary>
        public static void WeaponDamage(ref List<Collider2D> invincible_colliders, ref List<float> invincible_colliders_time, Collider2D collider, EffectAssetPackage effect_package, EffectAdapterDelegate effect_adapter)
        {
            var index = invincible_colliders.IndexOf(collider);
            bool is_valid = false;
            if (index == -1)
            {
                invincible_colliders.Add(collider);
                invincible_colliders_time.Add(Time.pLevel.pTime);
                is_valid = true;
            }
            else if (Time.pLevel.pTime - invincible_colliders_time[index] >= 0.75f)
            {
                invincible_colliders_time[index] = Time.pLevel.pTime;
                is_valid = true;
            }


            if (is_valid)
            {
                var received = collider.transform.GetComponent<EffectReceiver>();
                received.ApplyEffectPackage(effect_package, effect_adapter);
            }
        }
        public static bool IsFirstTutorialWatched()
        {
            // The flag is the presence of a named record in the profile database; the record's
            // contents are not read.
            return Priterix.King.ProfileDataComponent.sSingleton.pDB.QueryByName(kIsFirstTutorialWatchedRecordName) != null;
        }
        /// <summary>
        /// Creates the named record if it is absent, which makes IsFirstTutorialWatched return true
        /// from then on.
        /// </summary>
        public static void SetFirstTutorialWatched()
        {
            Priterix.King.ProfileDataComponent.sSingleton.pDB.QueryOrCreate(kIsFirstTutorialWatchedRecordName);
        }

        /// <summary>
        /// The reveal overloads and RevealAll forward to the exploration pass loader singleton.
        /// </summary>
        public static void RevealRoom(int room_id)
        {
            ExplorationMatrixPassDataLoader.sSingleton.RevealRoom(room_id);
        }
        public static void RevealRoom(RoomComponent target_room)
        {
            ExplorationMatrixPassDataLoader.sSingleton.RevealRoom(target_room);
        }
        public static void RevealAll()
        {
            ExplorationMatrixPassDataLoader.sSingleton.RevealAll();
        }

        /// <summary>
        /// Reveals the room under each player's current position. Players who share a room reveal
        /// it once each.
        /// </summary>
        public static void RevealPlayerRoom()
        {
            var players = GameManagerComponent.sSingleton.GetPlayers();

            for (int i = 0; i < players.Count; i++)
            {
                var player = players[i];
                var revealed_room = Architect.GetRoomByPosition(player.transform.position);

                RevealRoom(revealed_room);
            }
        }

        /// <summary>
        /// Linear scan of the receiver's applied effects that stops at the first matching type. An
        /// empty list returns false.
        /// </summary>
        public static bool CheckForEffect(EffectReceiver effect_receiver, EffectEnum effect_type)
        {
            for (int i = 0; i < effect_receiver.pAppliedEffects.Count; i++)
            {
                if (effect_receiver.pAppliedEffects[i].GetEffectType() == effect_type)
                    return true;
            }

            return false;
        }
    }
}
