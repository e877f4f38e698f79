/*
 * Mission asset, made from the editor menu, that names one affected drop.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Priterix/Mission/DropMission")]
public class DropMission : Mission
{
    public MissionDrops effectedDrop;
}
