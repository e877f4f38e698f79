/*
 * Bobs an object up and down from its starting local position, following an animation curve
 * sampled on a chosen game clock.
 */
using UnityEngine;

/// <summary>
/// Component that can be used to produce a float effect.
/// </summary>
public class FloatComponent : MonoBehaviour
{
	#region Private Fields
	[SerializeField]
	private TimeType time_type_;

	[SerializeField]
	private AnimationCurve float_curve_;

	private Vector2 start_pos_;
	#endregion

	#region Unity functions
	//---------------------------------------------------------------------
	private void Awake()
	{
		start_pos_ = transform.localPosition;
	}
	//---------------------------------------------------------------------
	public void Update()
	{
		// The offset is the curve value at the current clock time, added only on the Y axis; the
		// curve's wrap modes decide whether the motion repeats after its last key.
		transform.localPosition = start_pos_ + Vector2.up * float_curve_.Evaluate(Time.GetTimeData(time_type_).pTime);
	}
	//---------------------------------------------------------------------
	#endregion
}
