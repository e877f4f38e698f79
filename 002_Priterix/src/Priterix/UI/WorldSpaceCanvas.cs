/*
 * Holds world-space UI elements on one canvas and moves each to the world position its
 * IWorldSpaceUIController reports. Controllers register a UI transform through AddItem, which
 * reparents it under this canvas. Every Update repositions active entries and disposes of inactive
 * ones, as RemoveItem does on request. Disposal returns pooled objects to ObjectPool and otherwise
 * destroys or deactivates them. Awake must run before any AddItem call, since it sets the
 * singleton and creates the list.
 */
using UnityEngine;
using Priterix.CameraManager;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Pool;

namespace Priterix.UI
{
    public class WorldSpaceCanvas : MonoBehaviour
    {
        private static WorldSpaceCanvas sPrivateSingleton = null;
        private Transform mTransform = null;
        /// <summary>
        /// In play mode this returns the instance recorded in Awake, so it is null before Awake
        /// runs; outside play mode it searches the scene instead.
        /// </summary>
        static public WorldSpaceCanvas sSingleton
        {
            get
            {
                WorldSpaceCanvas lWorldSpaceCanvas = null;
                if (Application.isPlaying)
                    lWorldSpaceCanvas = sPrivateSingleton;
                else
                    lWorldSpaceCanvas = FindObjectOfType<WorldSpaceCanvas>();

                return lWorldSpaceCanvas;
            }
        }

        List<Pair<IWorldSpaceUIController,Transform>> items_;
        [SerializeField]
        private Canvas canvas_;
        
        void Awake()
        {
            sPrivateSingleton = this;
            mTransform = GetComponent<Transform>();
            items_ = new List<Pair<IWorldSpaceUIController, Transform>>();
        }

        void Start()
        {
            // Uses the main camera eye as the canvas camera.
            canvas_.worldCamera = CameraManagerComponent.sSingleton.pMainCameraEye;
        }
        bool state_;
        public void SetState(bool state)
        {
            // state_ only mirrors the last value set here; it starts false whether or not the
            // Canvas begins enabled.
            GetComponent<Canvas>().enabled = state;
            state_ = state;
        }

        public bool GetState()
        {
            return state_;
        }

        public void Show()
        {
            SetState(true);
        }

        public void Hide()
        {
            SetState(false);
        }

        public void AddUIChild(Transform uiChildTransform)
        {
            uiChildTransform.SetParent(mTransform);
        }
      
        public void AddItem(IWorldSpaceUIController item_controller, Transform ui)
        {
            items_.Add(new Pair<IWorldSpaceUIController, Transform>(item_controller, ui));
			ui.SetParent(this.transform);
        }

        public void RemoveItem(IWorldSpaceUIController item_controller)
        {
            // Only the first entry for the controller is removed; an unknown controller is
            // ignored.
            int index = items_.FindIndex(
              item =>
              {
                  return item.pPair1 == item_controller;
              });

            if(index != -1)
            {
                RemoveItem(index);
            }
        }

        /// <summary>
        /// The entry is dropped even when its transform was already destroyed; the
        /// DestroyUIWhenNotActive choice applies only to objects without PooledObjectComponent.
        /// </summary>
        void RemoveItem(int item_index)
        {
            var pair = items_[item_index];
            var tranform = pair.pPair2;
            if (tranform != null)
            {
                var go = tranform.gameObject;
                
                if(tranform.GetComponent<PooledObjectComponent>() == null)
                {
                    if (pair.pPair1.DestroyUIWhenNotActive())
                    {
                        Destroy(go);
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
                else
                {
                    ObjectPool.sSingleton.ReleaseInstance(go);
                }
                
            }
            items_.RemoveAt(item_index);
        }

        void Update()
        {
            for (int i = 0; i < items_.Count; ++i )
            {
                var controller = items_[i].pPair2;
                var ui = items_[i].pPair1;
                if (ui.IsActive())
                {
                    controller.position = ui.GetWorldSpacePosition();
                }
                else
                {
                    RemoveItem(i);
                    // Steps back so the entry that shifted into slot i is not skipped.
                    i--;
                }
            }
        }
    }
}
