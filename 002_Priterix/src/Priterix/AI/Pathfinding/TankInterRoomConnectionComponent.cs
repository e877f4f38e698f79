/*
 * Holds a door's active state and the kinds of movement that may pass it, and tells Tank to
 * recompute the player-reachable rooms when the state changes. The first SetActiveState call
 * always notifies. Later calls notify only when the value differs from the last one reported, and
 * OnAcquired resets this so the next call notifies again.
 */
using Valrarel.Inspector;
using UnityEngine;
using Priterix.LevelGeneration;

namespace Priterix.AI.Pathfinding {
  public class TankInterRoomConnectionComponent : MonoBehaviour {
    public bool pActive { get { return active_; } }
    public TankDoorPassingEnum pPasses { get { return passes_; } }
    public TankInterRoomConnectionData pData { get; private set; }

    [SerializeField]
    private bool active_;
    [SerializeField, FlagPropertyDrawer]
    private TankDoorPassingEnum passes_;
    private bool last_updated_active_state_;
    private bool initialized_;

    public void SetData(TankInterRoomConnectionData data) {
      pData = data;
    }

    private void OnAcquired(object sender, object parameter) {
      pData = null;
      initialized_ = false;
      last_updated_active_state_ = false;
    }

    private void EventHandler_UpdateConnection(object sender, object parameter) {
      bool channel = (bool)parameter;
      SetActiveState(channel);
    }

    private void SetActiveState(bool state) {
      active_ = state;
      if (!initialized_ || last_updated_active_state_ != active_) {
        initialized_ = true;
        last_updated_active_state_ = active_;
        Tank.sSingleton.UpdateInterRoomConnection(this);
      }
    }
  }

}
