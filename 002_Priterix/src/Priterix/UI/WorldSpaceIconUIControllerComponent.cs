/*
 * Passes the serialized sprite to UIUtility.WorldSpace.AddIcon on enable and removes this
 * controller from WorldSpaceCanvas on disable, reporting its own transform position and enabled
 * state.
 */
using UnityEngine;
namespace Priterix.UI
{
    public class WorldSpaceIconUIControllerComponent : MonoBehaviour, IWorldSpaceUIController
    {
        [SerializeField]
        Sprite sprite_;

        private void OnEnable()
        {
            Utilities.UIUtility.WorldSpace.AddIcon(this, sprite_);
        }
        void OnDisable()
        {
            WorldSpaceCanvas.sSingleton.RemoveItem(this);
        }
        /// <summary>
        /// True means an unpooled icon is destroyed rather than deactivated when the canvas removes
        /// it.
        /// </summary>
        public bool DestroyUIWhenNotActive()
        {
            return true;
        }

        public Vector3 GetWorldSpacePosition()
        {
            return transform.position;
        }

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        
    }
}
