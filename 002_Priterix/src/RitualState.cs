/*
 * A DarkWizard ritual state that listens to the wizard's health component while active and raises
 * the chance exposed through IChanceBasedTransition by 0.15 per hit. Enter subscribes the handler
 * and Exit unsubscribes it, so hits outside the state leave the chance unchanged. Leaving for any
 * event other than sMovementStop calls SummonerCanceled on the wizard. InitializeState must run
 * first to cache the wizard and its health component.
 */
using UnityEngine;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.Effect;


public class RitualState : State, IChanceBasedTransition{

	protected DarkWizard pEnemy {get; private set;}
	
	public float ChanceToDoTransition {get{return chaneToDoTransition_;}}
	
	private HealthComponent healthComp_;
	/// <summary>
	/// Starts at 0.15 and is only ever raised here; for example, after two hits during the ritual
	/// it is 0.45.
	/// </summary>
	private float chaneToDoTransition_ = 0.15f;
	
	public override void InitializeState() {
        base.InitializeState();
        
        pEnemy = pGameObjectTransform.GetComponent<DarkWizard>();
        healthComp_ = pEnemy.pHealthComponent;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
		healthComp_.OnHit += OnHitHandler;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
		healthComp_.OnHit -= OnHitHandler;
		
		if(event_code != EventCodes.sMovementStop){
			pEnemy.SummonerCanceled();
		}
    }
	
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters){
        // Plays the ritual animation on layer 0 from a random normalized time between 0 and 6,
        // rather than from its start.
        pEnemy.pAnimator.Play(EnemyAnimationStates.DarkWizard.ritual, 0, Random.Range(0f, 6f));
    }

    protected override void Update() {

    }
	
	System.Collections.IEnumerator playAnimationWithDelay(float delay){
		yield return  new WaitForSeconds(delay);
		pEnemy.pAnimator.Play(EnemyAnimationStates.DarkWizard.ritual, 0, 0f);
	}
	
	void OnHitHandler(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint){
		chaneToDoTransition_ += 0.15f;
	}
}
