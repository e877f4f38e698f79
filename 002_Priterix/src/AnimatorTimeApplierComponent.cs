/*
 * Each frame, multiplies the relative speed by the current time scale of the chosen time type, and
 * writes the product to both the Animator's speed and pFinalSpeed.
 */
using UnityEngine;

public class AnimatorTimeApplierComponent : MonoBehaviour
{
	[SerializeField] TimeType time_type_;
	[SerializeField] public Animator animator_;
	[SerializeField] float reletive_speed_ = 1.0f;
	public float pRelativeSpeed
	{
		get => reletive_speed_;
		set
		{
			reletive_speed_ = value;
			RefreshSpeed();
		}
	}
	public float pFinalSpeed
	{
		get;
		private set;
	}
	void RefreshSpeed()
	{
		float time = pRelativeSpeed * Time.GetTimeData(time_type_).pTimeScale;
		animator_.speed = time;
		pFinalSpeed = time;
	}

	void Update()
	{
		RefreshSpeed();
	}
}
