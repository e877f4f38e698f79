using UnityEngine;
using Priterix.UI;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that manages the deer narration during the tutorial.
    /// </summary>
    public class TutorialDeerNarration : MonoBehaviour
    {
        /// <summary>
        /// Event handler for the interaction callback.
        /// </summary>
        private void OnInteract(object sender, object parameter)
        {
            Priterix.UI.ScreenTextHUDComponent.sSingleton.ShowText("Narration", 2f);
        }
    }
}
