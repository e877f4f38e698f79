/*
 * A ScriptableObject asset that holds just two strings, path and id.
 */
using UnityEngine;
using FMODUnity;

public class FMODAsset : ScriptableObject
{
    public string path;
    public string id;
}
