/*
 * Void callback shape passing the cutscene loader and a replacement GameObject.
 */
using UnityEngine;

namespace Priterix.Utilities
{
    public delegate void InGameCutsceneReplacedDelegate(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement);
}
