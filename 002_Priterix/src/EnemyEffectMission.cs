/*
 * Mission asset naming an affected enemy type and the effect applied to it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Priterix/Mission/EnemyEffectMission")]
public class EnemyEffectMission : Mission
{
    public MissionEnemyTypes effectedEnemy;
    public MissionEnemyEffects effect;
}
