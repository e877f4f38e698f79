/*
 * A component hidden from the Add Component menu that holds an initially empty string array.
 */
using UnityEngine;
using FMODUnity;
using FMOD;
using FMOD.Studio;

[AddComponentMenu("")]
public class FMOD_Listener : MonoBehaviour
{
    public string[] pluginPaths = new string[0];
}
