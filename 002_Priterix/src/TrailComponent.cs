/*
 * Leaves pooled trail objects behind a moving object. StartTrail places one at the current
 * position and enables the trail, and Update drops more at fixed spacing along the path until
 * EndTrail. Every piece gets the duration, the damage stat and this component's owner id.
 */
using UnityEngine;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.GameManager;
using Priterix.Player;
using Valrarel.Data;

public class TrailComponent : MonoBehaviour
{
    [SerializeField] private PrefabHandle trailObject;
    [SerializeField] private float distanceBetweenTrails;

    private StatAssetBase damageStat;
    private Vector3 lastTrailPosition;
    private bool trailIsEnable;
    private float duration;

    private int damage_ownerID_;
    private float ownerID_damage_ignore_duration_;

    public void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        ownerID_damage_ignore_duration_ = 0.5f;
        // Random.Range with ints excludes the maximum, so the id falls between 1 and 665,665;
        // every piece this component makes shares it.
        damage_ownerID_ = Random.Range(1, 666666);
    }

    public void StartTrail(float duration_, StatAssetBase damageStat_)
    {
        damageStat = damageStat_;
        trailIsEnable = true;
        duration = duration_;
        CreateTrailObject(transform.position);
    }

    public void EndTrail()
    {
        trailIsEnable = false;
    }

    public void CreateTrailObject(Vector3 pos)
    {
        GameObject trailGO = trailObject.AcquireInstance(false);

        trailGO.GetComponent<BergsonPowerPool>().Initialize(duration, damageStat, damage_ownerID_, ownerID_damage_ignore_duration_);

        trailGO.transform.position = pos;
        lastTrailPosition = pos;
    }

    void Update()
    {
        // Each pass moves lastTrailPosition toward the current position by the spacing. Moving 5
        // units with spacing 2 places pieces at 2 and 4 and stops at distance 1. The spacing > 0
        // check keeps a zero step from looping forever.
        while (trailIsEnable && distanceBetweenTrails > 0.0f && Vector3.Distance(lastTrailPosition, transform.position) > distanceBetweenTrails)
        {
            Debug.LogWarning(Time.frameCount + "  " + lastTrailPosition + "  " + transform.position + " distance is " + (Vector3.Distance(lastTrailPosition, transform.position)));
            CreateTrailObject(lastTrailPosition + (transform.position - lastTrailPosition).normalized * distanceBetweenTrails);
        }
    }
}
