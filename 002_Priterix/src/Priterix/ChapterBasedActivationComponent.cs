/*
 * Shows or hides a set of GameObjects depending on whether the active floor's place is in a
 * configured list. Both event handlers and direct calls run the same Initialize. It sets every
 * listed object active or inactive, and raises on_initialized_ only when the place matched.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.Morta;

using Valrarel;
using Valrarel.Events;
using Valrarel.Pool;
using Valrarel.UI;
using Pathfinding;

using Priterix.GameManager;

namespace Priterix
{
    public class ChapterBasedActivationComponent : MonoBehaviour
    {
        [SerializeField]
        private List<MortaPlacesEnum> places_;

        [SerializeField]
        private List<GameObject> gameobjects_;

        [ValrarelEvent(typeof(ChapterBasedActivationComponent), "sender")]
        [SerializeField]
        private ValrarelEvent on_initialized_;
        
        public void OnFirstUpdate_EventHandler(object sender, object parameter)
        {
            Initialize();
        }

        public void Initialize_EventHandler(object sender, object parameter)
        {
            Initialize();
        }

        public void Initialize()
        {
            bool found = false;
            // Requires the GameManagerComponent singleton and its active floor data to exist when
            // this runs.
            MortaPlacesEnum currantFloor = GameManagerComponent.sSingleton.pActiveFloorData.pPlace;
            found = places_.Contains(currantFloor);
            for(int i=0; i< gameobjects_.Count; i++)
            {
                gameobjects_[i].SetActive(found);
            }
            if (found)
            {
                on_initialized_.InvokeEvent(this, this);
            }
        }
    }
}
