/*
 * Contracts for copying objects, receiving calls at camera render stages, and drawing
 * immediate-mode interface through a GUIManager.
 */
using UnityEngine;

namespace Valrarel
{
    public interface IValrarelClonable
    {
        object ObjectClone();
    }

    /// <summary>
    /// The generic form adds a typed Clone but still requires the untyped ObjectClone from the
    /// base.
    /// </summary>
    public interface IValrarelClonable<T> : IValrarelClonable
    {
        T Clone();
    }

    public interface ICameraEventReceiver
    {
        void CameraPreCull();
        void CameraPostRender();
        void CameraRenderImage(RenderTexture source, RenderTexture destination);
    }

    public interface IGUIObject
    {
        void OnGUI(GUIManager gui_manager);
    }
}
