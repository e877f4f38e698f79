/*
 * Void callback shape passing the cutscene loader whose cutscene started.
 */
using UnityEngine;

namespace Priterix.Utilities
{
    public delegate void InGameCutsceneStartedDelegate(InGameCutsceneLoaderComponent ingame_cutscene_loader);
}
