/*
 * Screen-wide tooltip with a singleton instance. Show fills the text, turns the background on and
 * moves it to a screen point converted into this rect's local space. Hide turns it off again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
    public class TooltipComponent : MonoBehaviour
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        [SerializeField]
        private Image background_;
        [SerializeField]
        private Text text_;
        [SerializeField]
        private Canvas canvas_;
#pragma warning restore 0649

        private RectTransform my_transform_;

        public static TooltipComponent sSingleton { get; private set; }

        private void Awake()
        {
            sSingleton = this;
            my_transform_ = (RectTransform)transform;
        }

        public void Show(string text, Vector2 ref_point)
        {
            // Each '@' in the text becomes a line break.
            text = text.Replace('@', '\n');
            background_.gameObject.SetActive(true);
            text_.text = text;
            // The vertical pivot follows where the point sits on screen. A point at y=270 on a
            // 1080-pixel screen gives a pivot of 0.25, so the box grows away from the nearer edge.
            background_.rectTransform.pivot = new Vector2(background_.rectTransform.pivot.x, ref_point.y / Screen.height);
            Vector2 local_point;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(my_transform_, ref_point, canvas_.worldCamera, out local_point);
            background_.rectTransform.anchoredPosition = local_point;
        }

        public void Hide()
        {
            background_.gameObject.SetActive(false);
        }
    }
}
