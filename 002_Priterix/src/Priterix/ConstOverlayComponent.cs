/*
 * Fills a UI text once at start with the game version and the first six characters of the current
 * commit hash.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Priterix.GameManager;

namespace Priterix
{
    public class ConstOverlayComponent : MonoBehaviour
    {
        [SerializeField]
        private Text build_version_text_;

        private void Start()
        {
            // Substring(0, 6) throws if the hash is shorter than six characters.
            this.build_version_text_.text = "Alpha Build v" + GameManagerComponent.sSingleton.pGameVersion.pVersion + " [ " +
                GameManagerComponent.sSingleton.pGitHandle.GetCurrentCommitHash().Substring(0, 6) + " ]";
        }
    }
}
