/*
 * Before its first update, replaces the enemy with a corpse object. The corpse uses the
 * CargoComponent sprite for its character type and is placed at the body's position and rotation
 * on the UnderObjects layer. Only after that swap does it call EnteredDeadState.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Castle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

public class EnemyDeadState : State
{
	// Variables
	
	private EnemyBase  mEnemy;
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		mEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	
	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		PriterixUtility.SwapEnemyWithCorpse(mEnemy.gameObject, true, mEnemy.pEnemyCharacterEnum, CargoComponent.sSingleton.GetEnemyCorpseSprite(mEnemy.pEnemyCharacterEnum), "UnderObjects", RenderOrderEnum.UNDER_EnemyCorpse, mEnemy.pBody.position, mEnemy.pBody.rotation);
		
		// For broadcasting event
		
		mEnemy.EnteredDeadState();
	}
}
