/*
 * On Start hides the cursor and loads the configured scene by name, which in single mode replaces
 * the loading scene.
 */
using Valrarel;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Priterix
{
    public class LoadingScreenComponent : MonoBehaviour
    {
        [SerializeField]
        public Valrarel.Scene main_scene_;
        void Start()
        {
            Cursor.visible = false;
            SceneManager.LoadScene(main_scene_.pSceneName);
        }

    }
}
