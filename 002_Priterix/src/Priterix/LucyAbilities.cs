/*
 * Lucy's ability states and the objects they spawn. The primary attack shoots arrows and can aim
 * them at an enemy. The arcane blast deals instant circle damage. The tornado attack spawns a
 * tornado that wanders and hits at a fixed step. Each state is a ZenraRen.State: Enter records the
 * ability use, BeforeFirstUpdate sets the facing and starts the animation, and the shot, blast or
 * spawn happens when the ANIMATION_SHOOT notification arrives in CheckNotification. The two
 * ability states lock the face direction in BeforeFirstUpdate and unlock it on Exit. The Tornado
 * moves through RandomMovementComponent, and TimeBasedPooledObjectComponent returns a pooled
 * object to the pool after a stat-driven duration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZenraRen;
using Valrarel;

public class LucyPAttackRangeWeaponShootState : PlayerAttackShootState 
{
	[ExposeField()] protected  Priterix.Animation.DirectionalAnimationComponent weapon_animator_ ;
	[ExposeField()] private  Priterix.FaceDirectionComponent weapon_face_direction_component_ ;
	[ExposeField()] private  Priterix.RenderOrder.SpriteRendererDynamicOrderSetter weapon_sprite_renderer_order_setter_ ;
	[ExposeField()] private  Priterix.RenderOrder.SpriteRendererDynamicOrderSetter arrow_sprite_renderer_order_setter_ ;
	[ExposeField()] private  Transform weapon_aim_pivot_ ;
	[ExposeField()] private  float weapon_up_angle_ ;
	[ExposeField()] private  float weapon_side_up_angle_ ;
	[ExposeField()] private  float weapon_side_angle_ ;
	[ExposeField()] private  float weapon_side_down_angle_ ;
	[ExposeField()] private  float weapon_down_angle_ ;
	[ExposeField()] private  Transform arrow_transform_ ;
	/// <summary>
	/// Radius of the circle cast that looks for enemies along the aim when the straight ray first
	/// meets something that is neither an enemy nor another hitable object.
	/// </summary>
	const  float aimAssistRadius = 0.8f;
	const  float predictionless_range = 6f;
	int m_sensibleLayersMask ;
	 Priterix.Enemy.EnemyBase target_enemy_ ;
	 Collider2D enemy_collider_ ;

	 Transform spawn_point_ ;
	 Vector3 [ ] draw_start_ ;
	 Vector3 [ ] draw_end_ ;
	[ SerializeField()] private  Color [ ] draw_colors_ ;
	Vector3 arrowSpawnPosition;

	/// <summary>
	/// Rebuilt from zero on each Enter, so it follows Lucy's current goal layers; an empty list
	/// leaves the mask at 0.
	/// </summary>
	void UpdateSensibleLayersMask()
	{
		m_sensibleLayersMask = 0;

		List<Priterix.CombatLayer> l_layerList = ((Priterix.Player.Lucy)this.pPlayer).getGoalLayersForArrow();

		for(int i = 0; i < l_layerList.Count; i++)
		{
			m_sensibleLayersMask |= Priterix.Layers.CombatLayerToInt(l_layerList[i]);
		}
	}

	/// <summary>
	/// Maps the weapon's current direction, through its animation direction, to one of the five
	/// configured angles; a direction with no case throws NotImplementedException.
	/// </summary>
	private float GetAxisAngle(Valrarel.DirectionEnum direction)
	{
		switch (direction.GetAnimationDirection())
		{
			case Valrarel.AnimationDirectionEnum.Down:
				return weapon_down_angle_;
			case Valrarel.AnimationDirectionEnum.Side:
				return weapon_side_angle_;
			case Valrarel.AnimationDirectionEnum.SideDown:
				return weapon_side_down_angle_;
			case Valrarel.AnimationDirectionEnum.SideUp:
				return weapon_side_up_angle_;
			case Valrarel.AnimationDirectionEnum.Up:
				return weapon_up_angle_;
			default:
				throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Uses an "as" cast, so on a player that isn't Lucy the cast gives null and reading the weapon
	/// throws NullReferenceException.
	/// </summary>
	override protected Priterix.RangeWeaponComponent pRangeWeapon
	{
		get
		{
			return (this.pPlayer as Priterix.Player.Lucy).pPAttackRangeWeapon;
		}

	}

	override protected float pRangeFactor
	{
		get
		{
			return this.pPlayer.GetPrimaryAttackRangeFactor();
		}

	}

	/// <summary>
	/// These two are fixed values, while the range factor, damage stat and push speed are read from
	/// the player's primary attack values on each access.
	/// </summary>
	override protected float pMoveSpeedChangeFactor
	{
		get
		{
			return 0;
		}

	}

	override protected bool pAimEnabledInitial
	{
		get
		{
			return false;
		}

	}

	override protected Valrarel.Data.IStat pDamageStat
	{
		get
		{
			return this.pPlayer.GetPrimaryAttackDamageStat();
		}

	}

	override protected float pPushSpeed
	{
		get
		{
			return this.pPlayer.GetPrimaryAttackPushSpeed();
		}

	}

	/// <summary>
	/// After the base exit, pushes STATE_POP when the input controller no longer reports the
	/// primary attack, so a held attack can keep the state going.
	/// </summary>
	protected override void Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		base.Exit(event_code, sender, event_parameters);

		if (!this.pPlayer.pPlayerInputsController.isPrimaryAttackInSense)
		{
			this.PushEvent((int)Priterix_BaseEventCodeEnum.STATE_POP, null);
		}
	}

	/// <summary>
	/// The three debug segment buffers are recreated on each entry. The layer mask is rebuilt
	/// before base.Enter runs.
	/// </summary>
	protected override void Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		this.draw_start_ = new Vector3[3];
		this.draw_end_ = new Vector3[3];
		this.draw_colors_ = new Color[]{Color.blue, Color.white, Color.green};

		this.pPlayer.SetFaceDirectionToInputAimDirection();
		this.pPlayer.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Lucy_Primary);

		this.UpdateSensibleLayersMask();
		base.Enter(event_code, sender, event_parameters);
	}

	protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		this.weapon_direction_ = this.pPlayer.pPlayerInputsController.pWeaponAimDirection;

		// The spawn point is the range weapon's first point. Its position is captured once here,
		// and every arrow of this attack, including the triple-shot arrows, starts from it.
		this.spawn_point_ = ((Priterix.Player.Lucy)this.pPlayer).pPAttackRangeWeapon.GetPoints()[0];
		this.arrowSpawnPosition = spawn_point_.position;
		this.draw_start_[0] = this.arrowSpawnPosition;
		this.draw_end_[0] = this.arrowSpawnPosition + (Vector3)weapon_direction_.normalized * 20.0f;


		// The ray has no layer mask, so it reports the first collider of any layer within 100
		// units.
		RaycastHit2D l_hit = Physics2D.Raycast(arrowSpawnPosition, weapon_direction_, 100);

		bool l_objectInFront = false;

		if(l_hit.collider != null)
		{
			// Aim assist runs only when the ray hits a collider on some other layer. When the ray
			// hits nothing, or hits an enemy or other hitable object first, the input direction is
			// kept unchanged.
			l_objectInFront = !(l_hit.collider.gameObject.layer == LayerMask.NameToLayer("EnemyHitable") || l_hit.collider.gameObject.layer == LayerMask.NameToLayer("OtherHitable"));
		}

		if(l_objectInFront)
		{
			RaycastHit2D[] l_enemyHits = Physics2D.CircleCastAll(arrowSpawnPosition, aimAssistRadius, weapon_direction_, 100, 1 << LayerMask.NameToLayer("EnemyHitable"));

			if(l_enemyHits != null && l_enemyHits.Length > 0)
			{
				RaycastHit2D l_enemyClosestToDirectionHit = l_enemyHits[0];
				// Starts at 180, the largest angle Vector2.Angle returns. If no hit is closer than
				// that, the first hit is kept.
				float l_currentAngle = 180;

				for(int i = 0; i < l_enemyHits.Length; i++)
				{
					// Compares angles to each collider's transform position. For example, with aim
					// (1,0) from the origin, an enemy at (5,1) is about 11.3° off and beats one at
					// (4,3), about 36.9° off.
					float l_currentTestAngle = Vector2.Angle(l_enemyHits[i].collider.transform.position - arrowSpawnPosition, weapon_direction_);

					if(l_currentTestAngle < l_currentAngle)
					{
						l_currentAngle = l_currentTestAngle;
						l_enemyClosestToDirectionHit = l_enemyHits[i];
					}
				}

				this.enemy_collider_ = l_enemyClosestToDirectionHit.collider;
				// The enemy is looked up in the collider's parents. If none is found,
				// AdjustDirection leaves the direction unchanged.
				this.target_enemy_ = l_enemyClosestToDirectionHit.collider.GetComponentInParent<Priterix.Enemy.EnemyBase>();
				AdjustDirection();

				this.pPlayer.mPlayerGroundCursorArrow.SetDirection(weapon_direction_);

			}
			else
			{
				this.target_enemy_ = null;
			}
		}

		// The facing is set from the direction, which may have been adjusted, before the current
		// direction and mirroring are read back.
		this.pPlayer.mFaceFourDirectionComponent.SetDirection(weapon_direction_);
		
		bool l_directionInvertedDone = this.pPlayer.mFaceFourDirectionComponent.pIsMirrored;
		Valrarel.DirectionEnum l_currentFaceDirection = this.pPlayer.mFaceFourDirectionComponent.GetCurrentDirection();
		
		Vector2 l_currentLocalPos = ((Priterix.Player.Lucy)this.pPlayer).pPAttackRangeWeapon.transform.localPosition;
		Vector2 l_currentPos = ((Priterix.Player.Lucy)this.pPlayer).pPAttackRangeWeapon.transform.position;
		Vector2 l_toAdd = Vector2.zero;
		
		// Up gets +0.1 on y; Down, Left and Right get -0.1. Other directions add nothing.
		switch(l_currentFaceDirection)
		{
			case Valrarel.DirectionEnum.Down:
				l_toAdd.y = -0.05f - 0.05f; // sort offset negative
				break;
			case Valrarel.DirectionEnum.Up:
				l_toAdd.y = 0.05f + 0.05f; // sort offset positive
				break;
			case Valrarel.DirectionEnum.Left:  
			case Valrarel.DirectionEnum.Right:  
				l_toAdd.y = -0.05f - 0.05f; // sort offset negative
				break;
		}

		// Both offsets are moved down by the weapon's local y, and the arrow gets double the
		// direction offset. Example: facing Up with local y 0.3 gives a weapon offset of (0,-0.2)
		// and an arrow offset of (0,-0.1).
		weapon_sprite_renderer_order_setter_.pPivotOffset = l_toAdd + Vector2.down * l_currentLocalPos.y;
		arrow_sprite_renderer_order_setter_.pPivotOffset = 2.0f * l_toAdd + Vector2.down * l_currentLocalPos.y;


		Valrarel.DirectionEnum current_angle = weapon_face_direction_component_.GetCurrentDirection();
		float current_axis_angle = GetAxisAngle(current_angle);

		// The face stays locked from here, so turning the aim during the attack doesn't change the
		// facing. The attack start is recorded on the player clock.
		this.pPlayer.mFaceFourDirectionComponent.Lock();

		this.pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;

	}
	/// <summary>
	/// Points the weapon from the current spawn point straight at the chosen collider's bounds
	/// center. The vector is not normalized, so its length is the distance to that center.
	/// </summary>
	void AdjustDirection()
	{
		if(target_enemy_ != null)
		{
			Vector3 l_enemyCenter = enemy_collider_.bounds.center;
			Vector2 l_enemySpeed = target_enemy_.pMovementComponent.GetSpeed();

			Vector3 l_spawnPosition = this.spawn_point_.position;

			this.draw_start_[1] = l_spawnPosition;
			this.draw_end_[1] = l_enemyCenter;

			this.draw_end_[2] = l_enemyCenter;

			// Holding B while aim assist picks a target pauses the editor through Debug.Break.
			if(Input.GetKey(KeyCode.B))
			{
				Debug.Break();
			}

			weapon_direction_ = (l_enemyCenter - l_spawnPosition);

			Vector3 l_enemyToSpawn = (l_spawnPosition - l_enemyCenter);
		}
	}
	/// <summary>
	/// Replaces the base update and only refreshes the start of the third debug segment from the
	/// spawn point.
	/// </summary>
	protected override void Update()
	{
		this.draw_start_[2] = this.spawn_point_.position;
	}
	/// <summary>
	/// Each hit calls Lucy's OnPrimaryAttackHit, except while Lucy reports being in focus.
	/// </summary>
	protected override Priterix.Effect.DamageDoneDelegate GetDamageDoneCallback()
	{
		return delegate( MonoBehaviour damaged_component, Priterix.Effect.DamageEffect damage_effect, float applied_damage, bool is_dead )
		{
			if(!((Priterix.Player.Lucy)this.pPlayer).isInFocus())
			{
				((Priterix.Player.Lucy)this.pPlayer).OnPrimaryAttackHit();
			}
		}
		;
	}

	/// <summary>
	/// The first notification parameter is cast to int and then to the enum, so it must be a boxed
	/// int or an enum value.
	/// </summary>
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		Priterix_NotificationsEnum l_notification_enum = (Priterix_NotificationsEnum)(int)notification_parameters[0];
		
		if(l_notification_enum == Priterix_NotificationsEnum.ANIMATION_SHOOT)
		{
			Valrarel.Data.IStat runeDamage = null;

			if(this.pPlayer.pRuneManager.HasRune(Priterix.Rune.RuneTypeEnum.LindaPrimaryAttackPoison))
			{
				// The poison damage is a constant, taken once at the time of the shot. For
				// example, a DamageMultiplier of 0.5 with a damage stat of 10 gives a fixed 5.
				runeDamage = new Valrarel.Data.ConstStat(this.pPlayer.pRuneDataContainer.GetRuneData(Priterix.Rune.RuneTypeEnum.LindaPrimaryAttackPoison).GetParameter("DamageMultiplier")*this.pDamageStat.GetValue());
			}

			Priterix.Effect.EffectAdapterDelegate l_effect_adapter = this.pPlayer.GetEffectAdapter(null, this.GetDamageDoneCallback(), pWeaponDirection, this.pDamageStat, runeDamage, this.pPushSpeed);

			// The main arrow uses pWeaponDirection and the spawn position captured in
			// BeforeFirstUpdate, not the spawn point's position at the moment of the shot.
			this.pRangeWeapon.Shoot(l_effect_adapter, this.pWeaponDirection, this.pRangeFactor, this.arrowSpawnPosition);

			// The triple shot adds two arrows at +20° and -20° from the main direction. They use
			// the adapter overload without the rune damage, so they carry no poison damage.
			if(this.pPlayer.pRuneManager.HasRune(Priterix.Rune.RuneTypeEnum.LindaPrimaryAttackTrippleShot))
			{
				float angleToAdd = 20;

				Vector2 l_newWeaponDirection = Valrarel.Utilities.MathUtility.Rotate(this.pWeaponDirection, angleToAdd);
				Priterix.Effect.EffectAdapterDelegate l_effect_adapter2 = this.pPlayer.GetEffectAdapter(null, this.GetDamageDoneCallback(), l_newWeaponDirection, this.pDamageStat, this.pPushSpeed);
				this.pRangeWeapon.Shoot(l_effect_adapter2, l_newWeaponDirection, this.pRangeFactor, this.arrowSpawnPosition);

				l_newWeaponDirection = Valrarel.Utilities.MathUtility.Rotate(this.pWeaponDirection, -angleToAdd);
				Priterix.Effect.EffectAdapterDelegate l_effect_adapter3 = this.pPlayer.GetEffectAdapter(null, this.GetDamageDoneCallback(), l_newWeaponDirection, this.pDamageStat, this.pPushSpeed);
				this.pRangeWeapon.Shoot(l_effect_adapter3, l_newWeaponDirection, this.pRangeFactor, this.arrowSpawnPosition);
			}
		}
	}
}
/// <summary>
/// Plays the configured animation on the first update, without any face-direction handling. The
/// player is fetched from the same game object in InitializeState.
/// </summary>
public class PlayerPreAttackState : ZenraRen.State 
{
	[ExposeField()] private  String animationName_ ;
	
	protected Priterix.Player.PlayerBase player_;
	public override void  InitializeState()
	{
		base.InitializeState();
		this.player_ = this.pGameObjectTransform.GetComponent<Priterix.Player.PlayerBase>();
	}
	
	protected override void  BeforeFirstUpdate(int  event_code, System.Object  sender, params System.Object[] event_parameters){
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
		
		this.player_.pAnimation.Play(this.animationName_ , Priterix.FaceDirectionMode.None );
	}
	
	protected override void  Update(){
		base.Update();
	}
}
/// <summary>
/// The focus cost and the cooldown are paid only when the blast fires on ANIMATION_SHOOT. If the
/// state is left before that notification, neither is spent.
/// </summary>
public class LucyArcaneBlastState : ZenraRen.State , ICooldownAbility 
{
	Priterix.Player.Lucy pPlayer ;
	Vector2 target_pos_ ;

	[ExposeField()] public Priterix.Player.RemainingCooldownStatAsset remaining_arcaneBlast_cooldown_stat_ ;

	private Priterix.Weapon.CircleWeaponComponent pWeapon
	{
		get
		{
			return this.pPlayer.pSAttackWeapon;
		}

	}

	public override void  InitializeState()
	{

		base.InitializeState();
		pPlayer = this.pGameObjectTransform.GetComponent<Priterix.Player.Lucy>() ;

		// Makes the blast usable at once after initialization.
		remaining_arcaneBlast_cooldown_stat_.ForceMakeAvailable();
	}

	public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		Priterix_NotificationsEnum l_notification_enum = (Priterix_NotificationsEnum)(int)notification_parameters[0];

		if(l_notification_enum == Priterix_NotificationsEnum.ANIMATION_SHOOT)
		{
			// Spends focus equal to the ArcaneBlastFocusUse stat, then starts the cooldown and
			// resets the ability's start time in the input controller.
			this.pPlayer.GetComponent<Priterix.FocusComponent>().UseFocus (this.pPlayer.getLucySpecificStat(Priterix.Player.LucyStatsEnum.ArcaneBlastFocusUse).GetValue());

			this.remaining_arcaneBlast_cooldown_stat_.StartCooldown();
			this.pPlayer.pPlayerInputsController.GetAbilityDataPackage((int)Priterix.Player.PlayerAbilityEnumExtensions.GetAbilityEnum(Priterix.Player.PlayerAbilityEnum.Lucy_ArcaneBlast)).ResetStartTime();

			// The damage comes from the ArcaneBlastDamage stat, with the secondary attack's push
			// speed and a zero direction.
			this.pWeapon.InstantDamage(this.pPlayer.GetEffectAdapter(null, null, Vector2.zero, this.pPlayer.getLucySpecificStat(Priterix.Player.LucyStatsEnum.ArcaneBlastDamage), null, this.pPlayer.GetSecondaryAttackPushSpeed()));
		}
	}

	protected override void  BeforeFirstUpdate (int  event_code, System.Object  sender, params System.Object[] event_parameters)
	{
		this.pPlayer.mFaceFourDirectionComponent.Lock();

		this.pPlayer.pAnimation.Play(Priterix.Player.PlayerAnimationStates.Lucy.fireBlast, Priterix.FaceDirectionMode.None);
	}
	
	protected override void  Enter (int  event_code, System.Object  sender, params System.Object[] event_parameters)
	{
		this.pPlayer.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Lucy_ArcaneBlast);
	}
	
	protected override void  Exit (int  event_code, System.Object  sender, params System.Object[] event_parameters)
	{
		this.pPlayer.mFaceFourDirectionComponent.Unlock();
	}
	
	protected override void  LateUpdate ()
	{
	}
	
	protected override void Update ()
	{
	}
	
	#region ICooldownAbility implementation
	/// <summary>
	/// The blast is ready once the remaining cooldown is 0 or below.
	/// </summary>
	public bool CheckAbilityCooldownIsReady()
	{
		return this.remaining_arcaneBlast_cooldown_stat_.GetValue() <= 0;
	}
	#endregion
}
/// <summary>
/// Unlike the arcane blast, the tornado's cooldown and energy are paid in Enter. The tornado itself
/// appears only on ANIMATION_SHOOT.
/// </summary>
public class LucyTornadoAttack : ZenraRen.State , ICooldownAbility , IEnergyAbility 
{
	Priterix.Player.Lucy m_player ;
	Vector2 target_pos_ ;
	
	[ExposeField()] public Valrarel.Handle.PrefabHandle tornadoHandle ;
	[ExposeField()] public Priterix.Player.RemainingCooldownStatAsset remaining_tornado_cooldown_stat_ ;

	// Mana
	private Valrarel.Data.StatNodeReference LucyTornadoManaUse;

	public override void  InitializeState()
	{
		base.InitializeState();
		this.m_player = this.pGameObjectTransform.GetComponent<Priterix.Player.Lucy>() ;
		this.remaining_tornado_cooldown_stat_.ForceMakeAvailable();
		
		// The stat reference is cached once; its value is read each time energy is used.
		LucyTornadoManaUse = m_player.getLucySpecificStat(Priterix.Player.LucyStatsEnum.TornadoManaUse);
	}
	
	private void OnNewLevelStart()
	{
	}

	public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		Priterix_NotificationsEnum l_notification_enum = (Priterix_NotificationsEnum)(int)notification_parameters[0];
		
		if(l_notification_enum == Priterix_NotificationsEnum.ANIMATION_SHOOT)
		{
			GameObject l_current_tornado = tornadoHandle.AcquireInstance();
			
			// The tornado is placed at the player's position plus the player's transform.forward.
			l_current_tornado.transform.position = this.m_player.transform.position + this.m_player.transform.forward;

			l_current_tornado.GetComponent<Priterix.Player.Tornado>().Init(this.m_player);

		}
	}
	
	protected override void  BeforeFirstUpdate (int  event_code, System.Object  sender, params System.Object[] event_parameters)
	{
		this.m_player.mFaceFourDirectionComponent.Lock();
		this.m_player.pAnimation.Play("Tornado", Priterix.FaceDirectionMode.None);
	}
	
	protected override void  Enter (int  event_code, System.Object  sender, params System.Object[] event_parameters)
	{
		this.m_player.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Lucy_Secondary);

		this.remaining_tornado_cooldown_stat_.StartCooldown();
		this.m_player.pPlayerInputsController.GetAbilityDataPackage((int)Priterix.Player.PlayerAbilityEnumExtensions.GetAbilityEnum(Priterix.Player.PlayerAbilityEnum.Lucy_Secondary)).ResetStartTime();
		UseEnergy();
	}
	
	protected override void  Exit (int  event_code, System.Object  sender, params System.Object[] event_parameters)
	{
		this.m_player.mFaceFourDirectionComponent.Unlock();
	}
	
	protected override void  LateUpdate ()
	{
	}
	
	protected override void Update ()
	{
	}
	
	#region ICooldownAbility implementation
	public bool CheckAbilityCooldownIsReady()
	{
		return remaining_tornado_cooldown_stat_.GetValue() <= 0;
	}
	#endregion

	#region IEnergyAbility implementation

	public float GetEnergyUseAmount()
	{
		return LucyTornadoManaUse.GetValue();
	}

	/// <summary>
	/// Assumes the player's energy component is a StaminaComponent. Any other type makes the cast
	/// throw InvalidCastException.
	/// </summary>
	public void UseEnergy()
	{
		((Priterix.StaminaComponent)this.m_player.pPlayerEnergyComponent).UseOnce(GetEnergyUseAmount());
	}

	#endregion
}
namespace Priterix
{ 
	/// <summary>
	/// Moves the transform straight toward a target point at movementSpeed_ per second on its
	/// clock. It picks a new random target once the current one is passed, or on any collision.
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D))]
	public class RandomMovementComponent : MonoBehaviour
	{
		[SerializeField] private Valrarel.Data.StatNodeReference movementRadius_;
		[SerializeField] private Valrarel.Data.StatNodeReference movementSpeed_;
		private Vector2 chosenRandomPosition_;
		private Vector2 direction_;
		[ExposeField] TimeType tim_type_ = TimeType.Player;

		public void SetInitialTarget(Vector2 initialTarget)
		{
			chosenRandomPosition_ = initialTarget;
			direction_ = (chosenRandomPosition_ - new Vector2(transform.position.x, transform.position.y)).normalized;
		}

		void Update()
		{
			transform.position += new Vector3(direction_.x, direction_.y, 0)*Time.GetTimeData(tim_type_).pDeltaTime*movementSpeed_.GetValue();

			Vector2 l_directionToGo = (chosenRandomPosition_ - new Vector2(transform.position.x, transform.position.y)).normalized;

			// The target counts as passed when the direction to it no longer agrees with the
			// travel direction. For example, moving (1,0) toward (3,0): at x=3.1 the direction to
			// go is (-1,0), the dot product is -1, and a new target is chosen. A zero direction
			// gives 0 and triggers a new pick too.
			if(Vector2.Dot(l_directionToGo, direction_) <= 0)
			{
				ChooseRandomDirection();
			}

		}
		
		void OnCollisionEnter2D()
		{
			ChooseRandomDirection();
		}
		
		void ChooseRandomDirection()
		{

			// The new target is uniform in a square of side 2 × movementRadius_ centred on the
			// current position. Both radius values are read on each call.
			chosenRandomPosition_ = new Vector2(UnityEngine.Random.Range(transform.position.x-movementRadius_.GetValue(), transform.position.x+movementRadius_.GetValue()), UnityEngine.Random.Range(transform.position.y-movementRadius_.GetValue(), transform.position.y+movementRadius_.GetValue()));
			direction_ = (chosenRandomPosition_ - new Vector2(transform.position.x, transform.position.y)).normalized;
		}
	}
}
namespace Priterix
{ 
	/// <summary>
	/// Returns its object to the pool once more than duration_ has passed on its clock since the
	/// time recorded in OnAccquired.
	/// </summary>
	[RequireComponent(typeof(Valrarel.Pool.PooledObjectComponent))]
	public class TimeBasedPooledObjectComponent : MonoBehaviour
	{
		[SerializeField]
		private TimeType time_type_;
		[SerializeField]
		private Valrarel.Data.StatNodeReference duration_ ;
		float startTime_;

		public void OnAccquired(System.Object sender, System.Object parameters)
		{
			startTime_ = Time.GetTimeData(time_type_).pTime;
		}

		void Start()
		{
		}

		void Update()
		{
			if(Time.GetTimeData(time_type_).pTime > startTime_ + duration_.GetValue())
			{
				Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
			}
		}
	}
}
namespace Priterix.Player
{
	/// <summary>
	/// A spawned tornado. Init must run first to set the owner and the start time. It then hits
	/// through its circle weapon every attackStep on the player clock, and plays TornadoEnd once
	/// duration has passed on its own clock.
	/// </summary>
	public class Tornado : MonoBehaviour {
		[SerializeField] private Priterix.Weapon.CircleWeaponComponent weapon_;
		[SerializeField] private RandomMovementComponent movement_;
		[SerializeField] private Animator animator_;
		[SerializeField] private Valrarel.Data.StatNodeReference duration;

		PlayerBase owner_;


		float lastAttackTime;
		float startTime;
		[SerializeField] TimeType time_type_;
		[SerializeField] float attackStep;
		public void Init(PlayerBase owner)
		{

			this.owner_ = owner;

			// The first target lies 3 units from the owner along the normalized face aim
			// direction. For example, an owner at (2,1) aiming (0,1) sends the tornado toward
			// (2,4).
			this.movement_.SetInitialTarget((Vector2)(owner_.transform.position + new Vector3(owner_.pPlayerInputsController.pInputFaceAimDirection.normalized.x, owner_.pPlayerInputsController.pInputFaceAimDirection.normalized.y, 0)*3));
			startTime = Time.GetTimeData (this.time_type_).pTime;
		}

		private void DoDamage()
		{
			lastAttackTime = Time.pPlayer.pTime;
			// Each hit calls Lucy's OnSecAttackHit, so the owner must be a Lucy. The damage and
			// push speed come from the owner's secondary attack values.
			Priterix.Effect.EffectAdapterDelegate l_effect_adapter = this.owner_.GetEffectAdapter(null, delegate(MonoBehaviour damaged_component, Priterix.Effect.DamageEffect damage_effect, float applied_damage, bool is_dead )
				                                                                                    {
					((Priterix.Player.Lucy)this.owner_).OnSecAttackHit();
				}, Vector2.zero, this.owner_.GetSecondaryAttackDamageStat(), null, this.owner_.GetSecondaryAttackPushSpeed(), null);
			this.weapon_.InstantDamage(l_effect_adapter);
		}

		void Start()
		{

		}

		
		void Update()
		{
			// lastAttackTime starts at 0, so the first hit lands on the first Update once the
			// player clock is past attackStep. After that it fires whenever more than attackStep
			// has passed since the last hit.
			if(Time.pPlayer.pTime > lastAttackTime + attackStep)
			{
				DoDamage();
			}

			// Once the duration is over, Play("TornadoEnd") is called again on every later frame.
			if(Time.GetTimeData(this.time_type_).pTime > startTime + this.duration.GetValue())
			{
				this.animator_.Play("TornadoEnd");
			}
		}
	}

}
