/*
 * Mission asset with no extra data, made from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Priterix/Mission/SecretRevealMission")]
public class SecretRevealMission : Mission
{
}
