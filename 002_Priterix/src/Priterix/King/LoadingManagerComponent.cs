/*
 * Shows or hides a loading canvas through a static instance set in Awake. StartLoading paints the
 * image black and shows the canvas only when a hint is asked for, and FinishLoading hides the
 * canvas.
 */
namespace Priterix.King
{
    public class LoadingManagerComponent : UnityEngine.MonoBehaviour
    {
        public static LoadingManagerComponent sSingleton { get; private set; }

        void Awake()
        {
            sSingleton = this;
        }

        [UnityEngine.SerializeField]
        private UnityEngine.Canvas canvas_;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image image_;
        private int tutorial_counter_;

        public void StartLoading(bool show_hint)
        {
            image_.color = UnityEngine.Color.black;
            canvas_.enabled = show_hint;
        }

        public void FinishLoading()
        {
            canvas_.enabled = false;
        }

    };
}
