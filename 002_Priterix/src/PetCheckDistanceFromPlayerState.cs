/*
 * Watches the pet's position relative to its player on every Update. At most once per
 * lost_check_interval_ of Time.realtimeSinceStartup2, it checks whether the pet is in a different
 * room whose doorway to the player's room is inactive, and then pushes lost_event_ and returns for
 * that frame. Otherwise it pushes event_ on every frame the pet is farther than distance_ from the
 * player.
 */
using UnityEngine;
using Priterix.DivineRelic;
using ZenraRen;
using Priterix.LevelGeneration;
using Priterix.AI.Pathfinding;

public class PetCheckDistanceFromPlayerState : State
{
    [ExposeField]
    private float distance_;

    [ExposeField]
    private PetProject_EventsEnum event_, lost_event_;

    [ExposeField]
    private float lost_check_interval_ = 0.5f;

    private CombatPet pet_;

    private float last_lost_check_;

    public override void InitializeState()
    {
        base.InitializeState();
        pet_ = pGameObjectTransform.GetComponent<CombatPet>();
    }

    protected override void Update()
    {
        // With the default 0.5 interval, the room check runs at most twice per second, while the
        // distance check below runs every frame.
        if (Time.realtimeSinceStartup2 > last_lost_check_ + lost_check_interval_)
        {
            last_lost_check_ = Time.realtimeSinceStartup2;
            RoomComponent player_container = Matrix.sSinglton.FindTileContainerByPosition(pet_.pPlayer.GetMoveTransform().position);
            RoomComponent pet_container = Matrix.sSinglton.FindTileContainerByPosition(pet_.transform.position);
            // A pet outside any room, or already in the player's room, skips the doorway search.
            if (pet_container != null && pet_container != player_container)
            {
                // The indexer requires the pet's room to have an entry in the doorway table.
                var dw = Tank.sSingleton.pDoorWays[pet_container];

                for (int i = 0; i < dw.Count; i++)
                {
                    // Only the first doorway leading to the player's room decides. If it is
                    // active, the loop breaks and the distance check still runs; if no doorway
                    // connects, no lost event is pushed.
                    if (dw[i].Connects(player_container))
                    {
                        if (!dw[i].pComponent.pActive)
                        {
                            PushEvent((int) lost_event_, this, null);
                            return;
                        }
                        break;
                    }
                }

                
            }
            
        }

        var diff = Vector3.Distance(pet_.transform.position, pet_.pPlayer.pTransform.position);
        if (diff > distance_)
        {
            PushEvent((int) event_, this, null);
        }
    }
}
