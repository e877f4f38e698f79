/*
 * Combat companion that exposes its movement, sense, state machine, facing and animator to other
 * code, and targets enemies near its owner. Awake wires child animation events into the HFSM and
 * prepares the sense component. SetOwner then stores the player and sets automatic retargeting: it
 * keeps only targets seekable now and within combatSenseRange of the pet, ranked by nearness to
 * the player. As a damage owner it reports the Companion category and hands back the owning player
 * as its main component.
 */
using Priterix.DivineRelic;
using ZenraRen;
using UnityEngine;
using Priterix.AI;
using Priterix.Effect;

namespace Priterix.DivineRelic
{
    public class CombatPet : MonoBehaviour, ISeeker, IDamageOwner
    {
        [SerializeField]
        private PetType pet_type_;
        public PetType pPetType { get { return pet_type_; } }

        [SerializeField]
        public float combatSenseRange = 10f;// 探测敌人的范围
        [SerializeField]
        private float time_between_attacks_;
        public float pTimeBetweenAttacks { get { return time_between_attacks_; } }
        [SerializeField]
        private MovementComponent move_component_;
        public MovementComponent pMovementComponent { get { return move_component_; } }
        [SerializeField]
        private EnemySenseComponent sense_component_;
        public EnemySenseComponent pSenseComponent { get { return sense_component_; } }
        [SerializeField]
        private ZenraRen.HFSMComponent hfsm_;
        public ZenraRen.HFSMComponent pHFSM { get { return hfsm_; } }

        /// <summary>
        /// No health component is provided; this always returns null.
        /// </summary>
        public HealthComponent pHealthComponent { get { return null; } }
        private Transform owner; // 宠物主人
        private Priterix.Player.PlayerBase player_;
        public Priterix.Player.PlayerBase pPlayer { get { return player_; } }

        private FaceDirectionComponent face_direction_component_;
        public FaceDirectionComponent pFaceDirectionComponent { get { return face_direction_component_; } }
        private Animator animator_;
        public Animator pAnimator { get { return animator_; } }

        public float pLastAttackTime { get; set; }

        private void Awake()
        {
            face_direction_component_ = GetComponent<FaceDirectionComponent>();
            animator_ = GetComponentInChildren<Animator>();
            // Expects an AnimationEventToHFSMComponent on a child; it is handed the serialized
            // hfsm_.
            GetComponentInChildren<Priterix.Animation.AnimationEventToHFSMComponent>().Initialize(hfsm_);

            // InitializeOnCreated is called before Initialize(this).
            sense_component_.InitializeOnCreated();
            sense_component_.Initialize(this);
        }

        public void SetOwner(Priterix.Player.PlayerBase player)
        {
            player_ = player;
            owner = player == null ? null : player.gameObject.transform;

            this.pSenseComponent.SetTargettingMethod(EnemySenseComponent.RetargettingMode.Auto, (ISeekable target) =>
            {
                // Strict less-than: with combatSenseRange 10, a target 9.9 away passes and one
                // exactly 10 away does not; distance is measured from the pet, not the player.
                return target.GetIsSeekableNow() && Vector3.Distance(target.GetMoveTransform().position, transform.position) < combatSenseRange;
            }, SeekManagerComponent.sSingleton.MostNearTargetComparison(pPlayer.pTransform), pPlayer);
        }

        public DamageOwnerCategoryEnum GetOwnerType()
        {
            return DamageOwnerCategoryEnum.Companion;
        }

        public MonoBehaviour GetMainComponent()
        {
            return player_;
        }
    }
}
