/*
 * The meteor of a MeteorExplosionArea (the Mortal Morta Mortars champion power): it falls from
 * where it was spawned onto the area's point in a straight line over fall_duration_ (enemy time),
 * then lets the area explode and goes back to the object pool.
 */
using UnityEngine;
using Valrarel.Pool;

public class Meteor : MonoBehaviour
{
	#region serialized

	[SerializeField]
	private float fall_duration_ = 1f;

	#endregion

	#region private

	private MeteorExplosionArea area_;
	private Vector2 start_position_;
	private Vector2 target_position_;
	private float start_time_;
	private bool is_falling_;

	#endregion

	public void FallOnPoorEarth(Vector2 target_position, MeteorExplosionArea area)
	{
		area_ = area;
		start_position_ = transform.position;
		target_position_ = target_position;
		start_time_ = Time.pEnemy.pTime;
		is_falling_ = true;
	}

	private void Update()
	{
		if (!is_falling_)
		{
			return;
		}

		float progress = fall_duration_ > 0f ? (Time.pEnemy.pTime - start_time_) / fall_duration_ : 1f;
		transform.position = Vector2.Lerp(start_position_, target_position_, Mathf.Clamp01(progress));

		if (progress >= 1f)
		{
			is_falling_ = false;
			area_.MeteorHit();
			ObjectPool.sSingleton.ReleaseInstance(gameObject);
		}
	}
}
