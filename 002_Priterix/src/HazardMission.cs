/*
 * Mission asset, made from the editor menu, naming one affected hazard.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Priterix/Mission/HazardMission")]
public class HazardMission : Mission
{
    public MissionHazards effectedHazard;
}
