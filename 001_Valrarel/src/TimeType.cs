/*
 * Names five time scopes: level, game, player, enemy and world.
 */
using UnityEngine;

public enum TimeType
{
    Level,
    Game,
    Player,
    Enemy,
    World
}
