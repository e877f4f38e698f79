/*
 * Marks one randomly chosen interactable as lorable and all the others as not, whenever its
 * acquire event fires.
 */
using UnityEngine;

namespace Priterix.Objects
{
    public class LoreFictionLoreDistributor : MonoBehaviour
    {

        [SerializeField]
        private LoreFictionInteractableComponent[] interactables_;

        private void OnAquire_EventHandler(object sender, object parameter)
        {
            // Range(0, Length) never returns Length, so with a non-empty array one entry is always
            // chosen.
            int _randomIndex = UnityEngine.Random.Range(0, interactables_.Length);

            for (int i = 0; i < interactables_.Length; i++)
            {
                interactables_[i].pLorable = i == _randomIndex;
            }
        }
    }
}
