using UnityEngine;
using Priterix.Utilities;

namespace Priterix.VFX
{
    /// <summary>
    /// Pixel perfect positioning of the gameObject to prevent shaky sprites.
    /// </summary>
    [ExecuteInEditMode]
    public class PixelPerfectPosition : MonoBehaviour
    {
        #region Unity functions
        //---------------------------------------------------------------------
        private void LateUpdate()
        {
            transform.position = Architect.GetPixelPerfected(transform.position);
        }
        //---------------------------------------------------------------------
        #endregion
    }
}
