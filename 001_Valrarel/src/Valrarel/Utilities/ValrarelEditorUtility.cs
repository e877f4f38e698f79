/*
 * Static events that notify subscribers before assets or a scene are saved; a raise call does
 * nothing when nothing is subscribed. Subscriptions stay in place until they are removed.
 */
using UnityEngine;

namespace Valrarel.Utilities
{
    public static class ValrarelEditorUtility
    {
        public static event AssetsSavingDelegate OnWillSaveAssets;
        public static event SavingSceneDelegate OnWillSaveScene;

        public static void RaiseOnWillSaveAssets(string[] paths)
        {
            if (OnWillSaveAssets != null)
                OnWillSaveAssets(paths);
        }
        public static void RaiseOnWillSaveScene(string scene_file_name)
        {
            if (OnWillSaveScene != null)
                OnWillSaveScene(scene_file_name);
        }
    }
}
