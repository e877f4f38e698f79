/*
 * Scrolls content_parent_ from a slider value in [0, 1]. The lowest child comes from a finder
 * delegate, by default the last child.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI {
	public class ScrollAreaComponent : MonoBehaviour {
		[SerializeField] private Slider vertical_slider_;
		[SerializeField] private RectTransform content_parent_;

		private RectTransformFinder lowest_child_finder_;

		private void Awake() {
			if (vertical_slider_ != null && lowest_child_finder_ == null) {
				SetLowestChildFinder(() => { return (RectTransform)content_parent_.GetChild(content_parent_.childCount - 1); });
			}
		}

		public void SetLowestChildFinder(RectTransformFinder child_finder) {
			lowest_child_finder_ = child_finder;
		}

		public void VerticalScroll_EventHandler(float value) {
			var lowest_child = lowest_child_finder_();
			// The range is the bottom edge depth minus the view height: a bottom at -950 with a
			// 400 view gives 550, so value 0.5 lifts the content by 275; content shorter than the
			// view clamps to 0.
			var target_vertical = Mathf.Max(0.0f, Mathf.Lerp(0.0f, Mathf.Abs(GetLowerHeight(lowest_child)) - content_parent_.rect.height, value));
			content_parent_.anchoredPosition = new Vector2(content_parent_.anchoredPosition.x, target_vertical);
		}

		private float GetLowerHeight(RectTransform t) {
			return t.anchoredPosition.y - t.rect.height * 0.5f;
		}
	}
}
