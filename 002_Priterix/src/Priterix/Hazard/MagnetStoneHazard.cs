/*
 * Draws players that are inside its trigger toward transform_ every frame. The pull speed grows by
 * one unit per second since the last player entered, starting from pull_speed_ and capped at
 * max_pull_speed_. Tracked players are kept in a list that is cleared when the object is acquired
 * from its pool.
 */
using UnityEngine;
using System.Collections.Generic;

using Priterix;
using Priterix.Common;
using Priterix.Effect;
using Priterix.VFX;
using Priterix.Player;

namespace Priterix.Hazard {

  public class MagnetStoneHazard : MonoBehaviour {
    [SerializeField]
    Transform transform_;
    [SerializeField]
    float pull_speed_;
    [SerializeField]
    float max_pull_speed_;

    float enter_time_;
    float duration_;
    float speed_;

    float minimum_distance = 0.5f;

    List<PlayerBase> players_ = new List<PlayerBase>();

    public void Pool_OnAcquired_EventHandler(object sender, object parameter) {
      players_.Clear();
    }

    public void Trigger_OnEnter_EventHandler(object sender, object parameter) {
      PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
      if(player != null) {
        players_.Add(player);
        // One entry time is shared by all tracked players, so a new arrival restarts the speed
        // ramp for everyone.
        enter_time_ = Time.pLevel.pTime;
      }
    }

    public void Trigger_OnExit_EventHandler(object sender, object parameter) {
      PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
      if(player != null) {
        // List.Add does not skip duplicates, so a player reported twice is pulled twice per frame
        // until it is removed twice.
        players_.Remove(player);
        speed_ = 0;
      }
    }

    void Update() {
      for(int i = 0;i < players_.Count;++i) {
        Vector2 dir = transform_.position - players_[i].pTransform.position;
        // Comparing squared lengths avoids a square root. Players within 0.5 units get no pull.
        if(dir.sqrMagnitude >= minimum_distance * minimum_distance) {
          duration_ = Time.pLevel.pTime - enter_time_;
          // For example, pull_speed_ 2 and 1.5 s after entry give 3.5, which is then clamped to
          // the range 0 to max_pull_speed_.
          speed_ = pull_speed_ + duration_;
          players_[i].pMovementComponent.AddSpeed(Mathf.Clamp(speed_, 0, max_pull_speed_) * dir.normalized, false);
        } else {
          speed_ = 0;
        }
      }
    }
  }
}
