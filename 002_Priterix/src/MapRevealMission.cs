/*
 * Adds a Unity asset-menu entry for creating mission assets; declares no fields beyond Mission's.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Priterix/Mission/MapRevealMission")]
public class MapRevealMission : Mission
{
}
