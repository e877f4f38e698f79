/*
 * Runs one laser cross node through a timed cycle. Spawn sets a center and resets timers into
 * lurking. While lurking, the node drifts toward random points near the center. Once
 * delayBetweenAttaks_ has passed, it enters warning and plays the Attack animation. StartAttack
 * turns on its four lasers in four directions and enters attack. After attakTime_,
 * DoAttackAfterMath disables them and returns to lurking. When lifeTime elapses during lurking,
 * the node plays Die, and DeathAnimationOver returns it to the pool.
 */
using UnityEngine;
using Priterix.Weapon;
using Priterix.Effect;
using Priterix.Utilities;
using Priterix.MaterialsAndShaders;
using Priterix.AI;
using FMOD = Valrarel.FMOD;
using Valrarel.Pool;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.LevelGeneration;

namespace Priterix.Champion.LaserCrossPower
{
    /// <summary>
    /// direction = 0 - right
    /// direction = 1 - left
    /// direction = 2 - up
    /// direction = 3 - down
    /// </summary>
    public class LaserCrossNode : MonoBehaviour
    {
        /// <summary>
        /// Starts as disable, the enum's default value, until Spawn moves it to lurking through
        /// DoAttackAfterMath.
        /// </summary>
        private LaserCrossNodeStates currentState;

        [SerializeField]
        private float movementRadius_ = 0.5f;

        [SerializeField]
        private float movementSpeed_ = 1f;

        [SerializeField]
        private float delayBetweenAttaks_ = 4f;

        [SerializeField]
        private float lifeTime = 15f;

        private LaserCrossChampionPower owner_;
        /// <summary>
        /// How long an attack lasts, in enemy-time seconds, before the lasers switch off.
        /// </summary>
        private float attakTime_ = 2.5f;

        private float spawnTime;
        private float lastAttackTime;

        [SerializeField]
        private PrefabHandle laser_prefab_;

        private float attackStartTime;

        /// <summary>
        /// Both the wandering points and the spawn position are based on this center.
        /// </summary>
        private Vector2 centerPosition_;
        private Vector2 chosenRandomPosition_;
        private Vector2 direction_;

        /// <summary>
        /// Slots keep a fixed order that SetLasers maps to right, left, up and down.
        /// </summary>
        private LaserComponent[] lasers;
        private Animator mAnimator;

        private StatAssetBase DamageStat;

        private enum LaserCrossNodeStates
        {
            disable,
            lurking,
            warning,
            attack
        }

        public void SetOwner(LaserCrossChampionPower owner)
        {
            owner_ = owner;
        }

        /// <summary>
        /// DoAttackAfterMath runs before spawnTime is set, so lastAttackTime and spawnTime both
        /// become now. The first attack then comes delayBetweenAttaks_ after spawning.
        /// </summary>
        public void Spawn(Vector2 center, LaserCrossChampionPower owner, StatAssetBase damage)
        {
            owner_ = owner;
            centerPosition_ = center;
            transform.position = centerPosition_;
            DoAttackAfterMath();
            spawnTime = Time.pEnemy.pTime;
            DamageStat = damage;
        }

        /// <summary>
        /// Creates the laser array once and only acquires lasers for slots that are empty or no
        /// longer parented to this node, so reused nodes keep their children.
        /// </summary>
        void OnAcquired_EventHandler(object sender, object parameter)
        {
            if (lasers == null)
                lasers = new LaserComponent[4];

            for (int i = 0; i < 4; i++)
            {
                if (lasers[i] != null && lasers[i].transform.parent == transform)
                    continue;

                var obj = laser_prefab_.AcquireInstance();

                obj.transform.SetParent(transform);
                obj.transform.localPosition = Vector2.zero;

                lasers[i] =
                    obj.GetComponent<LaserComponent>();
            }

            mAnimator = GetComponent<Animator>();
            
            // Resets timers and state with a zero center and no owner; a later Spawn call supplies
            // the real center, owner and damage stat.
            Spawn(Vector2.zero, null, DamageStat);
        }

        void Update()
        {
            DoWhatYourStateDemands();
        }

        private void DoWhatYourStateDemands()
        {
            switch (currentState)
            {
                case LaserCrossNodeStates.disable:
                {
                    break;
                }
                case LaserCrossNodeStates.lurking:
                {
                    // Lifetime is checked only while lurking, so an attack in progress finishes
                    // first. With spawn at 10 and lifeTime 15, the node dies on the first lurking
                    // frame after 25.
                    if (Time.pEnemy.pTime > spawnTime + lifeTime)
                    {
                        currentState = LaserCrossNodeStates.disable;
                        Die();
                        break;
                    }

                    // From warning, Update does nothing until StartAttack is called.
                    if (Time.pEnemy.pTime >= delayBetweenAttaks_ + lastAttackTime)
                    {
                        currentState = LaserCrossNodeStates.warning;
                        mAnimator.Play("Attack");
                    }
                    else
                    {
                        transform.position += new Vector3(direction_.x, direction_.y, 0) * Time.pEnemy.pDeltaTime * movementSpeed_;

                        // Direction from the current position to the chosen point, compared with
                        // the travel direction below.
                        Vector2 dir =
                            (chosenRandomPosition_ - new Vector2(transform.position.x, transform.position.y))
                                .normalized;

                        // Re-picks when neither axis still points toward the chosen point. With
                        // direction (1, 0) and the point now behind, dir.x is negative and the y
                        // product is 0. A zero direction, as on the first lurking frame, always
                        // re-picks.
                        if (dir.x * direction_.x <= 0 && dir.y * direction_.y <= 0)
                        {
                            ChooseRandomDirection();
                        }
                    }
                    break;
                }
                case LaserCrossNodeStates.warning:
                {
                    break;
                }
                case LaserCrossNodeStates.attack:
                {
                    if (Time.pEnemy.pTime > attackStartTime + attakTime_)
                    {
                        DoAttackAfterMath();
                        currentState = LaserCrossNodeStates.lurking;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Lasers are disabled and a new wander point is picked only when leaving attack; every
        /// caller restarts the attack delay from now.
        /// </summary>
        private void DoAttackAfterMath()
        {
            lastAttackTime = Time.pEnemy.pTime;

            if (currentState == LaserCrossNodeStates.attack)
            {
                for (int i = 0; i < lasers.Length; i++)
                {
                    lasers[i].DisableLaser();
                }

                ChooseRandomDirection();
            }

            currentState = LaserCrossNodeStates.lurking;
        }

        private void ChooseRandomDirection()
        {
            // The point is uniform in a square around the center. For center (4, 4) and radius
            // 0.5, x and y each fall in [3.5, 4.5].
            chosenRandomPosition_ = new Vector2(Random.Range(centerPosition_.x - movementRadius_,
                centerPosition_.x + movementRadius_),
                Random.Range(centerPosition_.y - movementRadius_,
                    centerPosition_.y + movementRadius_));
            direction_ =
                (chosenRandomPosition_ - new Vector2(transform.position.x, transform.position.y))
                    .normalized;
        }

        /// <summary>
        /// Any collision while lurking sends the node toward a fresh random point.
        /// </summary>
        void OnCollisionEnter2D()
        {
            if (currentState == LaserCrossNodeStates.lurking)
            {
                ChooseRandomDirection();
            }
        }

        /// <summary>
        /// Each laser gets an effect adapter with owner_ and DamageStat, then its fixed direction.
        /// The attack timer starts at this call.
        /// </summary>
        public void StartAttack()
        {
            for (int i = 0; i < lasers.Length; i++)
            {
                lasers[i].EnableLaser(EffectUtility.CommonEffectAdapter(owner_, null, DamageStat));
            }
            SetLasers();

            currentState = LaserCrossNodeStates.attack;
            attackStartTime = Time.pEnemy.pTime;
        }

        public void AttakAnimationEnd()
        {
            mAnimator.Play("AttackLoop");
        }

        public void Die()
        {
            mAnimator.Play("Die");
        }

        public void DeathAnimationOver()
        {
            ObjectPool.sSingleton.ReleaseInstance(gameObject);
        }

        /// <summary>
        /// Relies on lasers holding four entries, filled in OnAcquired.
        /// </summary>
        private void SetLasers()
        {
            lasers[0].pDirection = Vector2.right;
            lasers[1].pDirection = Vector2.left;
            lasers[2].pDirection = Vector2.up;
            lasers[3].pDirection = Vector2.down;
        }
    }
}
