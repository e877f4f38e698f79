/*
 * Void callback shape passing the cutscene loader whose cutscene finished.
 */
using UnityEngine;

namespace Priterix.Utilities
{
    public delegate void InGameCutsceneFinishedDelegate(InGameCutsceneLoaderComponent ingame_cutscene_loader);
}
