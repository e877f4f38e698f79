/*
 * Drives Lucy's fire ray: the FireRay component aims a line weapon along the player's weapon aim
 * each frame, shortens the beam to the nearest hit, and fires the weapon at a fixed interval while
 * draining focus. LucyFireRayState locks facing, then activates and initializes the ray as soon as
 * its first update begins, reusing its own ANIMATION_SHOOT handler. On exit it unlocks facing and
 * asks the ray to play its "End" clip; OnEnded deactivates the ray object. Init must run before
 * the ray's Update, because it sets the player and allocates points_.
 */
using ZenraRen;
using UnityEngine;
using UnityEngine.Assertions;
using Priterix;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Animation;
using Priterix.Enemy;
using Valrarel.Data;

public class FireRay : MonoBehaviour
{
  [SerializeField]
  private Animator animator_;
  [SerializeField]
  private LineWeapon weapon_;
  [SerializeField]
  private LineRenderer renderer_;
  /// <summary>
  /// Seconds between weapon shots, compared against Time.pPlayer.pTime.
  /// </summary>
  private float attackDelay = 0.2f;
  private float lastAttackTime;
  private PlayerBase player;
  private EffectAdapterDelegate effectAdapter;
  private float focusUse;
  [SerializeField]
  private float laser_max_length_;
  private float current_laser_length_;
  /// <summary>
  /// Two beam points in local space: the origin and the beam end on the local x axis, which the
  /// rotation in Update points along the aim.
  /// </summary>
  private Vector3[] points_;
  private Vector2 direction_; 
  [SerializeField]
  private Transform end_effect_transform_;

  void Update()
  {   
    if (!isActiveAndEnabled)
      return;

    // The cast uses direction_ as it stood after the previous frame, because direction_ is
    // refreshed only after this call.
    UpdateLaserHitPoint();

    Vector3 direction = player.pPlayerInputsController.pWeaponAimDirection.normalized;
    direction_ = direction;

    // Rotating the object turns local x toward the aim, so the beam end stored as (length, 0, 0)
    // follows it.
    transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg));

    // Init sets lastAttackTime to now + 0.2, so with the default 0.2 delay the first shot waits at
    // least 0.4 s, unless OnStartAnimationOver resets the timer first.
    if (Time.pPlayer.pTime > lastAttackTime + attackDelay)
    {
      lastAttackTime = Time.pPlayer.pTime;
      weapon_.Shoot(effectAdapter, direction_);
      // The focus cost is read from Lucy's stat on every shot, and this cast expects the player to
      // be a Lucy.
      player.GetComponent<FocusComponent>().UseFocus((player as Lucy).getLucySpecificStat(LucyStatsEnum.FireRayFocusUse).GetValue());
    }

    end_effect_transform_.localPosition = points_[1];
    end_effect_transform_.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction_.y, direction_.x) * Mathf.Rad2Deg);

    renderer_.SetPositions(points_);
  }

  public void Init(PlayerBase player, EffectAdapterDelegate effectAdapter, float focusUse)
  {
    this.player = player;
    animator_.Play("Start");
    lastAttackTime = Time.pPlayer.pTime + 0.2f; //first attack has a delay
    this.effectAdapter = effectAdapter;
    this.focusUse = focusUse;
    points_ = new Vector3[2];
    points_[0] = Vector3.zero;
  }

  public void OnStartAnimationOver()
  {
    // Setting the timer back by exactly one delay makes the next Update whose time has advanced
    // fire at once.
    lastAttackTime = Time.pPlayer.pTime - attackDelay;
    animator_.Play("Enabled");
  }
  public void FinishRay()
  {
    animator_.Play("End");
  }

  public void OnEnded()
  {
    gameObject.SetActive(false);
  }

  private void UpdateLaserHitPoint()
  {
    Debug.DrawRay(transform.position, direction_, Color.green, 1);
    RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, weapon_.getRadius(), direction_, laser_max_length_, weapon_.getSensibaleLayeMask());
    if (hits.Length > 0)
    {
      // The helper returns the distance to the nearest hit point, not an index; 0.1 is subtracted
      // so the beam stops short of the surface.
      current_laser_length_ = FindClosestHitIndex(hits) - 0.1f;
    }
    else
    {
      current_laser_length_ = laser_max_length_;
    }
    points_[1] = new Vector3(current_laser_length_, 0, 0);
    // The weapon's range is kept equal to the drawn length, so it reaches no further than the
    // visible beam.
    weapon_.pRange = current_laser_length_;
  }

  private float FindClosestHitIndex(RaycastHit2D[] hits)
  {
    Vector2 laser_start = new Vector2(transform.position.x, transform.position.y);
    // Seeded with the first hit, so a non-empty array is required; the caller checks for that.
    float smallest = Vector2.Distance(hits[0].point, laser_start);
    for (int i = 0; i < hits.Length; ++i)
    {
      if(Vector2.Distance(hits[i].point, laser_start) < smallest)
      {
        smallest = Vector2.Distance(hits[i].point, laser_start);
      }
    }
    return smallest;
  }
}
public class LucyFireRayState : ZenraRen.State 
{
  Lucy pPlayer;

  FireRay lucyFireRay;

  public override void InitializeState()
  {
    base.InitializeState();

    pPlayer = pGameObjectTransform.GetComponent<Lucy>();
    lucyFireRay = pPlayer.pFireRay;
  }

  public override void CheckNotification(object sender, params object[] notification_parameters)
  {
    Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)notification_parameters[0];

    if (notification == Priterix_NotificationsEnum.ANIMATION_SHOOT)
    {
      lucyFireRay.gameObject.SetActive(true);

      // The adapter carries the ray's damage stat. The ray keeps this adapter for every shot until
      // the next Init.
      EffectAdapterDelegate effectAdapter = pPlayer.GetEffectAdapter(null, null, Vector2.zero, pPlayer.getLucySpecificStat(LucyStatsEnum.FireRayDamage));
      lucyFireRay.Init(pPlayer, effectAdapter, pPlayer.getLucySpecificStat(LucyStatsEnum.FireRayFocusUse).GetValue());
    }
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
  {
    pPlayer.mFaceFourDirectionComponent.Lock();
    // Calling the handler directly starts the ray when the state begins, instead of waiting for an
    // animation event.
    CheckNotification(this, Priterix_NotificationsEnum.ANIMATION_SHOOT); 
    pPlayer.pAnimation.Play("RayStay", FaceDirectionMode.None);
  }
  
  protected override void Enter(int event_code, object sender, params object[] event_parameters)
  {
    pPlayer.AbilityUsed(PlayerAbilityEnum.Lucy_Ray);
  }

  protected override void Exit (int event_code, object sender, params object[] event_parameters)
  {
    pPlayer.mFaceFourDirectionComponent.Unlock();
    // The ray only starts its "End" clip here; its object is hidden later, in OnEnded.
    lucyFireRay.FinishRay();
  }

  protected override void LateUpdate()
  {

  }


  protected override void Update()
  {

  }
}
