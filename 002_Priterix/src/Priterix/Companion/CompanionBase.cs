/*
 * Sets up a helper character by caching its transform, Body child, animator, sense, movement,
 * facing and HFSM components, then binding Body's animation events to the HFSM and initializing
 * that machine. Initialize splits the work: component lookup and sense setup run once, while the
 * HFSM rebinding and initialization run on every call. Start only triggers this when
 * m_isAddedInEditor is set; otherwise Initialize or Initialize_EventHandler has to be called. The
 * class also exposes the stand, move and speed ranges and a reach distance.
 */
using UnityEngine;


using Priterix.Animation;
using Priterix.Effect;
using Priterix.Enemy;

using Valrarel;
using ZenraRen;

namespace Priterix.Companion
{
public class CompanionBase : MonoBehaviour
{
    /// <summary>
    /// When false, Start does nothing and the character stays uninitialized until Initialize is
    /// called explicitly.
    /// </summary>
    [SerializeField]
    private bool m_isAddedInEditor = false;

    /// <summary>
    /// By default stand time is drawn at random between 0 and 2, and move duration below uses the
    /// same default.
    /// </summary>
    [SerializeField]
    private RangeValue stand_duration_range_ = new RangeValue(0.0f, 2.0f);
    [SerializeField]
    private RangeValue move_duration_range_ = new RangeValue(0.0f, 2.0f);
    /// <summary>
    /// The default is the constant 2 rather than a range.
    /// </summary>
    [SerializeField]
    protected RangeValue move_speed_ = new RangeValue(2.0f, 2.0f);
    private bool m_initializedOnce = false;


    public ZenraRen.HFSMComponent pHFSM { get; private set; }

    public Transform pTransform { get; private set; }
    public Transform body { get; private set; }
    public Animator animator { get; private set; }
    public MovementComponent pMovementComponent { get; private set; }
    public FaceDirectionComponent pFaceTwoDirectionComponent { get; private set; }

    /// <summary>
    /// Constant 0.5 by default, read only through GetRandomReachDistance.
    /// </summary>
    [SerializeField]
    private RangeValue m_reachDistance = new RangeValue(0.5f, 0.5f);

    public RangeValue pStandDurationRange { get { return this.stand_duration_range_; } }
    public RangeValue pMoveDurationRange { get { return this.move_duration_range_; } }
    public RangeValue pMoveSpeed { get { return this.move_speed_; } }

    public void Initialize()
    {
        // The flag is set only as the last step of InitializeOnce, so if a lookup throws partway
        // through, the next call runs the lookups again.
        if (!this.m_initializedOnce)
        {
            this.InitializeOnce();
        }

        // This runs on every call and relies on body and pHFSM, which the first call cached.
        this.InitializeOften();
    }

    protected virtual void InitializeOnce()
    {
        this.pTransform = this.GetComponent<Transform>();
        // A child named Body is required; without one, body is null and the animator lookup on the
        // next line fails.
        this.body = transform.FindChild("Body");
        this.animator = this.body.GetComponent<Animator>();
        
        this.senseComponent = this.GetComponent<EnemySenseComponent>();
        this.senseComponent.InitializeOnCreated();

        this.pMovementComponent = this.GetComponent<MovementComponent>();
        this.pFaceTwoDirectionComponent = this.GetComponent<FaceDirectionComponent>();
        this.pHFSM = this.GetComponent<ZenraRen.HFSMComponent>();

        this.m_initializedOnce = true;
    }

    protected virtual void InitializeOften()
    {
        this.body.GetComponent<AnimationEventToHFSMComponent>().Initialize(this.pHFSM);
        this.pHFSM.InitializeHFSM();
    }

    /// <summary>
    /// The signature fits an event delegate; both arguments are ignored.
    /// </summary>
    public void Initialize_EventHandler(object sender, object parameter)
    {
        this.Initialize();
    }

    void Start()
    {
        if (this.m_isAddedInEditor)
        {
            this.Initialize();
        }
    }

    public float GetRandomReachDistance()
    {
        return this.m_reachDistance.GetRandomFloat();
    }

    public EnemySenseComponent senseComponent { get; private set; }
}
}
