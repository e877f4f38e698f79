/*
 * Abstract ScriptableObject base holding a mission's name, description and difficulty for subclass
 * assets.
 */
using UnityEngine;

public abstract class Mission : ScriptableObject
{
    public string missionName;
    public string Description;
    public MissionDifficulties difficulty;
}
