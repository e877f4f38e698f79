/*
 * Runs a pooled ground area where a meteor lands. Init places the area, plays its warning
 * animation and launches a pooled meteor from an offset, handing this area to it. MeteorHit is
 * internal, so only same-assembly code can call it; it makes the explosion deal the damage stat's
 * current value on behalf of the stored enemy. OnExplosionOver returns the area's object to the
 * pool.
 */
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.Common;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.Player;
using FMOD = Valrarel.FMOD;
using UnityEngine;

public class MeteorExplosionArea : MonoBehaviour
{

    [SerializeField]
    private Animator animator_;

    [SerializeField] private ExplodeComponent explosion_;
    [SerializeField] private PrefabHandle meteor_;
    [SerializeField] private float meteorStartDelay_;

    private EnemyBase enemy_;
    private StatAssetBase damage_;

    private bool active_;

    private Vector2 meteorSpawnOffset_ = new Vector2(10, 15);

    void Start()
	{
		
	}
	
	void Update()
	{
		
	}

    public void Init(Vector2 position, EnemyBase enemy, StatAssetBase damage)
    {
        transform.position = position;
        enemy_ = enemy;
        damage_ = damage;
        
        animator_.Play("Warning");

        //Meteor spawning and falling
        var meteorGo = meteor_.AcquireInstance();
        // The meteor starts at the landing point plus the offset: landing at (2, 3) with the
        // default (10, 15) puts it at (12, 18).
        meteorGo.transform.position = position + meteorSpawnOffset_;
        meteorGo.GetComponent<Meteor>().FallOnPoorEarth(position, this);
    }

    internal void MeteorHit()
    {
        explosion_.Explode(damage_.GetValue(), enemy_);
    }

    public void OnExplosionOver()
    {
        ObjectPool.sSingleton.ReleaseInstance(gameObject);
    }
}
