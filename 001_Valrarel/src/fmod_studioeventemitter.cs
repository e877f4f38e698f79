/*
 * A component hidden from the Add Component menu that holds an FMODAsset, a path and a
 * true-by-default flag.
 */
using UnityEngine;
using FMODUnity;
using FMOD;
using FMOD.Studio;

[AddComponentMenu("")]
public class FMOD_StudioEventEmitter : MonoBehaviour
{
    public FMODAsset asset;
    public string path = string.Empty;

    public bool startEventOnAwake = true;
}
