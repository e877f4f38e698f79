/*
 * Turns a progress bar's value into label text, using a serialized mode. Per the comments the bar
 * value is a 0–1 fraction, which most modes scale by 100 or by max_value_. For example, with
 * CurrentSlashFull, max 50 and value 0.31, the label shows "16 / 50" because ceil(15.5) is 16.
 * Setting pMaxValue redraws the label with the last value, and an unknown mode throws.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class ProgressBarLabelHandlerComponent : MonoBehaviour
	{
		[SerializeField] Text	label_;
		[SerializeField]
		int max_value_;
		[SerializeField] ProgressBarLabelTextMode text_mode_;

		/// <summary>
		/// Caches the last value so the pMaxValue setter can redraw the label without a new value.
		/// </summary>
		float	last_value;

		public int pMaxValue
		{
			set
			{
				max_value_ = value;

				// refreshes text
				ProgressBarValueChanged(last_value);
			}
		}

		public void ProgressBarValueChanged(float current_value)
		{
			last_value = current_value;

			string print_value;

			switch (text_mode_)
			{
				case ProgressBarLabelTextMode.CurrentPercentage:
					//progress bar is 1 based so * 100
					print_value = Mathf.CeilToInt(current_value * 100).ToString();
					break;
				case ProgressBarLabelTextMode.CurrentSlashFull:
					//progress bar is 1 based so * max_value_
					print_value = Mathf.CeilToInt(current_value * max_value_).ToString() + " / " + max_value_.ToString();
					break;
				case ProgressBarLabelTextMode.JustValue:
					// The raw value is truncated with no scaling, so 3.9 shows "3".
					print_value = ((int) current_value).ToString();
					break;
				case ProgressBarLabelTextMode.RealValue:
					//progress bar is 1 based so * max_value_
					print_value = Mathf.CeilToInt(current_value * max_value_).ToString();
					break;
				case ProgressBarLabelTextMode.RealValueFloor:
					//progress bar is 1 based so * max_value_
					print_value = Mathf.FloorToInt(current_value * max_value_).ToString();
					break;
				default:
					throw new NotImplementedException();
			}

			label_.text = print_value;
		}
	}
}
