/*
 * Boss component that holds the parts its AI states share: the stopping-distance range, the ray
 * and stun range weapons, the body collider, the pooled shield prefab with its anchor, the aurora
 * animator, and the melee flag. Each time it is initialized, it makes sure the profile database
 * has a record for this boss marked "Seen". On death it switches that record to "Defeated" and
 * sets the music parameter "Finish".
 */
using UnityEngine;
using Valrarel;
using Valrarel.DB;
using Valrarel.Handle;
using Priterix;
using Priterix.Boss;
using Priterix.Effect;
using Priterix.King;
using Priterix.Narrative;

public class Nohar : Boss
{
    /// <summary>
    /// Key for the profile database record, used both when it is created and when it is updated on
    /// death.
    /// </summary>
    const string kMentalRecordName = "MentalRecord - Nohar seen";

    /// <summary>
    /// Range from which the movement and decision states each draw their own stopping distance.
    /// </summary>
    [SerializeField]
    RangeValue m_minimum_distance_;

    [SerializeField]
    RangeWeaponComponent ray_weapon_;

    [SerializeField]
    Collider2D body_collider_;

    [SerializeField]
    RangeWeaponComponent stun_range_weapon_;

    [SerializeField]
    PrefabHandle shield_;
    [SerializeField]
    Transform shield_position_;
    

    [SerializeField]
    Animator aurora_;

    /// <summary>
    /// Shared between states: cleared by NoharMoveToPlayerState, set by NoharStunAttackState, read
    /// by NoharShouldMeleeState.
    /// </summary>
    public bool melee_atacked_ { get; set; }

    public RangeValue pMinimumDistance { get { return m_minimum_distance_; } }
    public RangeWeaponComponent pRayWeapon { get { return ray_weapon_; } }

    public Collider2D pBodyCollider { get { return body_collider_; } }
    public RangeWeaponComponent pStunRangeWeapon { get { return stun_range_weapon_; } }
    public PrefabHandle pShield { get { return shield_; } }
    public Transform pShieldPosition { get { return shield_position_; } }
    public Animator pAurora { get { return aurora_; } }
    /// <summary>
    /// True from AcquireComponentsEverytime until OnReleasing.
    /// </summary>
    public bool is_first_time_ { get; set; }
    public override DamageOwnerCategoryEnum GetOwnerType()
    {
        return DamageOwnerCategoryEnum.Boss;
    }

    protected override void InitializeComponentsEverytime()
    {
        base.InitializeComponentsEverytime();
        Record mental_record = ProfileDataComponent.sSingleton.pDB.QueryByName(kMentalRecordName);
        // The record is created only when missing, so respawns never add duplicates or reset a
        // "Defeated" condition.
        if (mental_record == null)
        {
            mental_record = new Record(kMentalRecordName);

            Field mental_enum_field = new Field("MentalRecordEnum");
            mental_enum_field.SetEnum(RecordBasedMentalPackageEnum.NoharSeen);
            Field condition_field = new Field("MentalRecordCondition");
            condition_field.SetString("Seen");

            mental_record.AddField(mental_enum_field);
            mental_record.AddField(condition_field);

            ProfileDataComponent.sSingleton.pDB.AddRecord(mental_record);
        }
    }

    protected override void OnDie(MonoBehaviour damaged_component, DamageEffect damage_effect, float applyed_damage_point)
    {
        base.OnDie(damaged_component, damage_effect, applyed_damage_point);
        Record mental_record = ProfileDataComponent.sSingleton.pDB.QueryByName(kMentalRecordName);
        // This depends on the record made in InitializeComponentsEverytime still existing with its
        // condition field.
        Field condition_field = mental_record.pFields.Find(f => f.pName == "MentalRecordCondition");
        condition_field.SetString("Defeated");

        MusicManagerComponent.sSingleton.SetParameterValue(0, "Finish", 1);
    }

    protected override void OnReleasing()
    {
        base.OnReleasing();
        is_first_time_ = false;
    }

    protected override void AcquireComponentsEverytime()
    {
        base.AcquireComponentsEverytime();
        is_first_time_ = true;
    }
}
