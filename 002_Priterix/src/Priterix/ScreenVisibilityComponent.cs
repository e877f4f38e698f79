/*
 * Turns Unity's renderer visibility messages into a flag and two events. pIsVisible stays false
 * until the first OnBecameVisible, which Unity sends when any camera starts rendering this object.
 */
using System;
using UnityEngine;

namespace Priterix {
    public class ScreenVisibilityComponent : MonoBehaviour {
        public Boolean pIsVisible { get; private set; }

        public event Action OnBecameVisibleEvent;
        public event Action OnBecameInvisibleEvent;

        private void OnBecameVisible() {
            pIsVisible = true;
            if(OnBecameVisibleEvent != null)
                OnBecameVisibleEvent();
        }

        private void OnBecameInvisible() {
            pIsVisible = false;
            if(OnBecameInvisibleEvent != null)
                OnBecameInvisibleEvent();
        }
    }
}
