/*
 * Makes the potions cabinet a world-space clickable area whose click opens the potion menu; its
 * position and size come from its box collider.
 */
using UnityEngine;
using Priterix.GameManager;
using Priterix.UI;

namespace Priterix.Home{
    public class PotionsCabinet : MonoBehaviour, IWorldSpaceClickableAreaUIController{

        // Cache
        private BoxCollider2D box_collider_ = null;

    #region System_Messages

        private void Awake(){
            box_collider_ = GetComponent<BoxCollider2D>();
        }

    #endregion

    #region IUIElementController_Implementation

        public bool DestroyUIWhenNotActive(){
            return true;
        }

    #endregion

    #region Event_Handlers

        public void BecameBusy_EventHandler(object sender, object parameter){}

    #endregion

    #region IWorldSpaceUIController_Implementation

        public Vector3 GetWorldSpacePosition(){
            // Uses the collider's world bounds centre, so it follows the object's transform and
            // the collider offset.
            return box_collider_.bounds.center;
        }

        public bool IsActive(){
            // Disabling either the component or its collider takes the cabinet out of play.
            return isActiveAndEnabled && box_collider_.enabled;
        }

    #endregion

    #region IWorldSpaceClickableAreaUIController_Implementation

        public void Click(){
            GameFlowInterface.Scenes.Home.ShowPotionMenu();
        }

        public Vector2 GetSize(){
            return box_collider_.size;
        }

        public IUIElementController GetUIElementController(){
            // Every call throws, so this cabinet offers no UI element controller to callers.
            System.Exception exception = new System.Exception("This component is deprecated.");
            throw exception;
        }

    #endregion

    }
}
