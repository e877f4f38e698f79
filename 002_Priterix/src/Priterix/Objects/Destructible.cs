/*
 * Makes a breakable object. When created, it wires its EffectReceiver, HealthComponent, Throw and
 * HFSM together and subscribes to health hits and death; when acquired, it resets health and
 * pushes event 75. Hits make it blink. Death pushes event 17 with the DamageEffect, which the HFSM
 * answers by entering DestructibleDieState, which calls Destruction. Destruction drops loot,
 * throws debris and dust, plays a sound, and then either leaves a corpse sprite or returns the
 * object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix;
using Priterix.Effect;
using Priterix.MaterialsAndShaders;
using Priterix.Utilities;
using Priterix.VFX;
using Priterix.Loot;


namespace Priterix.Objects
{
public class Destructible : MonoBehaviour
{
    private Transform m_transform;
    private HealthComponent m_healthComponent;
    private LootDropperComponent m_LootDropperComponent;
    private HFSMComponent m_hfsmComponent;
    private MaterialPropertyBlockSetterComponent material_medium_;

    [SerializeField]
    private Throw m_throw;
    [SerializeField]
    private RangeValue m_distanceRange;

    [SerializeField]
    private Sprite m_corpseSprite;
    [SerializeField]
    private Valrarel.Handle.PrefabHandle m_dust;


    [SerializeField]
    private Valrarel.FMOD.FMODEvent destruction_fmod_event_;
    [SerializeField]
    private List<Sprite> particles_sprites_;

    public void Initialize_OnCreated_EventHandler(object sender, object parameter)
    {
        m_transform = GetComponent<Transform>();
        m_hfsmComponent = GetComponent<HFSMComponent>();
        
        var effect_receiver = GetComponent<EffectReceiver>();
        // The receiver is initialized before the HealthComponent, which is handed it below.
        effect_receiver.Initialize();

        m_healthComponent = GetComponent<HealthComponent>();
        m_healthComponent.Initialize_OnCreated(this, null, GetComponent<EffectReceiver>(), m_hfsmComponent);

        m_healthComponent.OnHit += OnDamage;
        m_healthComponent.OnDie += OnDie;

        material_medium_ = GetComponent<MaterialPropertyBlockSetterComponent>();

        m_LootDropperComponent = GetComponent<LootDropperComponent>();

        m_throw.Initialize();
        
        // The HFSM is initialized last, after the health events are hooked up.
        m_hfsmComponent.InitializeHFSM();
    }

    public void Initialize_OnAcquired_EventHandler(object sender, object parameter)
    {
        m_healthComponent.Initialize(1);
        // Event 75 takes DestructibleHFSM from State323 back to Initial.
        m_hfsmComponent.PushEvent(75, null);
    }

    private void OnDamage(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
    {
        PriterixUtility.Blink(VFX.VFXStaticDataContainer.sSingleton.pExplosiveBlinkerPrefab, material_medium_);
    }

    private void OnDie(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
    {
        // The DamageEffect goes along as the event parameter that DestructibleDieState passes on
        // to Destruction.
        m_hfsmComponent.PushEvent(17, null, damageEffect);  
    }
    
    public void Destruction(DamageEffect damageEffect)
    {
        // The hit's direction steers both the loot drop and the thrown pieces.
        Vector2 _throwDirection = damageEffect.GetDirection();

        if (m_LootDropperComponent != null)
        {
            // Loot is dropped for the main component of the effect's owner.
            m_LootDropperComponent.Drop(damageEffect.GetOwner().GetMainComponent(), _throwDirection);
        }

        ThrowPieces(_throwDirection);

        if (m_dust != null)
        {
            var dust_instance = m_dust.AcquireInstance(false);
            dust_instance.transform.position = m_transform.position;
        }

        var fmod_event_path = destruction_fmod_event_.GetEventPath();
        if (!string.IsNullOrEmpty(fmod_event_path))
        {
            Valrarel.Utilities.FMODUtility.PlayFMODOneShot(this, fmod_event_path);
        }

        if (m_corpseSprite != null)
        {
            // With a corpse sprite, the object is swapped for a corpse at its current position and
            // rotation; otherwise it goes straight back to the pool.
            PriterixUtility.SwapWithCorpse(gameObject, false, m_corpseSprite, "default", RenderOrderEnum.UNDER_EnemyCorpse, 
                        m_transform.position, m_transform.rotation, MaterialStaticDataContainer.sSingleton.pDestructibleCorpseMaterial);
        }
        else
        {
            Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
        }
    }

    public void ThrowPieces(Vector2 direction)
    {
        // Throws three particles, each given the whole sprite list, and nothing at all when the
        // list is empty.
        if (particles_sprites_.Count > 0)
        {
            for (int i = 0; i < 3; i++)
            {
                PriterixUtility.ThrowDestructibleParticle(particles_sprites_, transform.position, direction);
            }
        }
    }

}

}
