/*
 * Relays each dormant narrative notification to every procedural event known to the project. Awake
 * registers the instance as the static singleton and fills a list with every
 * ProceduralEventHandleAsset held by the serialized collection. Each Dormant* method then calls
 * ListUtility.Shuffle on that same list and forwards the call to the procedural narrative
 * component of each handle in the resulting order. The list is created only in Awake, so Awake
 * must run before any Dormant* call. The class also exposes the cutscene tile-container generator
 * asset and the log flag as read-only properties.
 */
using UnityEngine;
using System.Collections.Generic;

using Valrarel;
using Valrarel.Data;
using Valrarel.Utilities;

using Priterix;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Narrative;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.SollaDor
{
	/// <summary>
	/// Implements IDormantNarrativeEventSupporter as a fan-out: it does no work of its own and only
	/// forwards each call to every procedural event component.
	/// </summary>
	public class ProceduralEventStaticDataContainer : MonoBehaviour, IDormantNarrativeEventSupporter
    {
        [SerializeField]
        RoomGeneratorAsset in_game_cutscene_tile_container_generator_asset_;

        [SerializeField]
        IdentifiableAssetCollectionComponent procedural_narratives_handle_collection_;
        /// <summary>
        /// Built once in Awake and shared by every Dormant* method. Each of those methods reorders
        /// it in place before looping, so the order carries over from one notification to the next.
        /// </summary>
        List<ProceduralEventHandleAsset> all_procedural_narratives_handle_;

        [SerializeField]
        bool show_log_;

        /// <summary>
        /// Assigned in Awake. If more than one instance wakes, the last one to do so replaces the
        /// earlier value.
        /// </summary>
        public static ProceduralEventStaticDataContainer sSingleton
        {
            get;
            private set;
        }

        public RoomGeneratorAsset pInGameCutsceneTileContainerGeneratorAsset
        {
            get
            {
                return in_game_cutscene_tile_container_generator_asset_;
            }
        }

        public bool pShowLog
        {
            get
            {
                return show_log_;
            }
        }
        
        void Awake()
        {
            // Registers the singleton before the list is filled, so the property is already set
            // even if filling fails.
            sSingleton = this;

            all_procedural_narratives_handle_ = new List<ProceduralEventHandleAsset>();
            // The list must exist before this call, because FillTheCollection writes the handle
            // assets into the list it is given.
            procedural_narratives_handle_collection_.FillTheCollection<ProceduralEventHandleAsset>(all_procedural_narratives_handle_, true);
        }

        public void DormantNotifyBeforeLoadingScene(ScenePackage scene_package)
        {
            // Runs before the loop on every notification, so the events are not notified in a
            // fixed sequence. An empty list makes both this call and the loop do nothing.
            ListUtility.Shuffle<ProceduralEventHandleAsset>(all_procedural_narratives_handle_);
            for (int a = 0; a < all_procedural_narratives_handle_.Count; ++a)
            {
                all_procedural_narratives_handle_[a].GetProceduralNarrativeComponent().DormantNotifyBeforeLoadingScene(scene_package);
            }
        }

        public void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            ListUtility.Shuffle<ProceduralEventHandleAsset>(all_procedural_narratives_handle_);
            for (int a = 0; a < all_procedural_narratives_handle_.Count; ++a)
            {
                all_procedural_narratives_handle_[a].GetProceduralNarrativeComponent().DormantNotifyCreatingMatrix(level_design_parameters, scene_package, level_designer);
            }
        }

        public void DormantNotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
        {
            ListUtility.Shuffle<ProceduralEventHandleAsset>(all_procedural_narratives_handle_);
            for (int a = 0; a < all_procedural_narratives_handle_.Count; ++a)
            {
                all_procedural_narratives_handle_[a].GetProceduralNarrativeComponent().DormantNotifyBeforeStartingPlaceLevels(scene_package);
            }
        }

        public void DormantNotifyBeforeLoadingHome()
        {
            ListUtility.Shuffle<ProceduralEventHandleAsset>(all_procedural_narratives_handle_);
            for (int a = 0; a < all_procedural_narratives_handle_.Count; ++a)
            {
                all_procedural_narratives_handle_[a].GetProceduralNarrativeComponent().DormantNotifyBeforeLoadingHome();
            }
        }

        public void DormantNotifyLeavingHome()
        {
            ListUtility.Shuffle<ProceduralEventHandleAsset>(all_procedural_narratives_handle_);
            for (int a = 0; a < all_procedural_narratives_handle_.Count; ++a)
            {
                all_procedural_narratives_handle_[a].GetProceduralNarrativeComponent().DormantNotifyLeavingHome();
            }
        }

        public void DormantNotifyEnteringHomeInitialState()
        {
            ListUtility.Shuffle<ProceduralEventHandleAsset>(all_procedural_narratives_handle_);
            for (int a = 0; a < all_procedural_narratives_handle_.Count; ++a)
            {
                all_procedural_narratives_handle_[a].GetProceduralNarrativeComponent().DormantNotifyEnteringHomeInitialState();
            }
        }
    }
}
