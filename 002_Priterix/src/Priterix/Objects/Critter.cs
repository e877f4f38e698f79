/*
 * Moves a small creature between standing and walking. Update only moves it while in the Move
 * state; the public ChangeState decides when to switch, so it has to be called from elsewhere for
 * the creature to leave a state. Each move targets a ground tile near the creature, and moves
 * chain until their combined length reaches min_move_distance_.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;
using Pathfinding;
using Priterix;
using Priterix.LevelGeneration;
using Priterix.Utilities;


namespace Priterix.Objects
{
public class Critter : MonoBehaviour
{
    [SerializeField]
    private bool change_direction_on_move_ = true;

    [SerializeField]
    private RangeValue stand_time_;
    private float stand_duration_;

    [SerializeField]
    private int move_tile_range_;
    [SerializeField]
    private int min_move_distance_;
    [SerializeField]
    private float move_speed_;
    [SerializeField]
    private string[] stand_animation_states_;

    private Vector3 move_target_;
    /// <summary>
    /// Sum of target distances since the creature last stood; StandAction resets it to zero.
    /// </summary>
    private float move_distance_;
    private Vector3 move_direction_;

    private Animator animator_;

    private CreatureState state;
    private float state_enter_time;

    public void OnAcquired_EventHandler(object sender, object parameter)
    {
        animator_ = GetComponent<Animator>();

        StandAction();
    }

    private void MoveAction()
    {
        state = CreatureState.Move;

        animator_.Play("Move");
        state_enter_time = Time.pWorld.pTime;

        List<Tile> valid_tiles = Architect.GetTilesAroundPosition(transform.position, move_tile_range_, move_tile_range_, 
            tile => tile.pTilePhysicEnum == TilePhysicEnum.Ground);

        if (valid_tiles.Count == 0)
        {
            // With no ground tile nearby, picks an offset of -3 to 3 on each axis; the int Range
            // excludes its upper bound, hence 3 + 1.
            move_target_ = (transform.position + new Vector3(Random.Range(-3, 3 + 1),
                                                           Random.Range(-3, 3 + 1),
                                                           0));
        }
        else
        {
            move_target_ = valid_tiles.GetRandomItem().transform.position;
        }

        move_direction_ = (move_target_ - transform.position).normalized;
        move_distance_ += (move_target_ - transform.position).magnitude;
        
        if (change_direction_on_move_)
        {
            // Turns the creature to face its direction of travel, taking Atan2 in radians and
            // converting it to degrees around the z axis.
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(move_direction_.y, move_direction_.x) * Mathf.Rad2Deg);
        }
    }

    private void StandAction()
    {
        state = CreatureState.Stand;

        animator_.Play(stand_animation_states_[Random.Range(0, stand_animation_states_.Length)]);
        
        stand_duration_ = stand_time_.GetValue();
        state_enter_time = Time.pWorld.pTime;
        move_distance_ = 0;
    }

    public void ChangeState()
    {
        switch (state)
        {
            case CreatureState.Stand:
                // Standing ends only after stand_duration_ has fully passed; before that, a
                // creature with several stand animations replays a random one on each call.
                if (state_enter_time + stand_duration_ < Time.pWorld.pTime)
                {
                    MoveAction();
                }
                else if (stand_animation_states_.Length > 1)
                {
                    animator_.Play(stand_animation_states_[Random.Range(0, stand_animation_states_.Length)]);
                }
                break;

            case CreatureState.Move:
                // Arrival counts as being within 0.2 units. Example: with min_move_distance_ 5, a
                // first hop of 2 triggers another, and if that adds 4, the total of 6 sends it
                // back to standing.
                if ((transform.position - move_target_).magnitude < 0.2f)
                {
                    if(move_distance_ < min_move_distance_)
                    {
                        MoveAction();
                    }
                    else
                    {
                        StandAction();
                    }
                }
                break;
        }
    }

    private static System.Predicate<Tile> rp;


    private void Update()
    {
        switch (state)
        {
            case CreatureState.Stand:
                break;

            case CreatureState.Move:
                // Steps toward the target at move_speed_ per unit of world time.
                transform.position += (move_target_- transform.position).normalized * Time.pWorld.pDeltaTime * move_speed_;
                break;
        }
    }


}

}
