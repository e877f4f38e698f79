/*
 * Relays the discovery of its object's room to the object's discovery handlers (a shrine's or a chest's
 * SetMinimapIndicator, which read a boxed bool). Hooked to its pooled object's first update (its place is set by then),
 * it raises on_discovery_changed_ with true at once when the exploration pass has revealed its tile already, else when
 * the pass first reveals its room, as the in-run events register for their rooms' discovery.
 */
using Valrarel.Events;
using UnityEngine;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Exploration;
using Priterix.Utilities;

namespace Priterix
{
    public class OnDiscoveryChangedCallBackRelayComponent : MonoBehaviour
    {
        [SerializeField, ValrarelEvent(typeof(OnDiscoveryChangedCallBackRelayComponent), "sender", typeof(bool), "is_discovered")]
        ValrarelEvent on_discovery_changed_;

        public void OnFirstUpdate_EventHandler(object sender, object parameter)
        {
            // A room chunk's copy that is being laid out, before the level's exploration pass loads, has nothing to tell.
            ExplorationMatrixPassDataLoader exploration = ExplorationMatrixPassDataLoader.sSingleton;
            if (exploration == null)
            {
                return;
            }
            if (exploration.IsTileDiscovered(transform.position.PositionToLocation(), 0, 0f))
            {
                on_discovery_changed_.InvokeEvent(this, this, true);
                return;
            }
            RoomComponent room = Matrix.sSinglton.FindTileContainerByPosition(transform.position);
            exploration.RegisterOnTileContainerDiscoveryModified(room.pTileContainerID, (x, y, discovery) => { on_discovery_changed_.InvokeEvent(this, this, true); return true; });
        }
    }
}
