/*
 * On entering, throws the enemy's corpse from pCorpseThrowHandle and stores it in pEnemyCorpse. It
 * uses the direction of the DamageEffect in the first event parameter, or a zero vector when that
 * parameter is not a DamageEffect.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

public class EnemyCorpseThrowState : State
{
	protected EnemyBase  pEnemy { get; private set; }
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		DamageEffect  effect = event_parameters[0] as DamageEffect;
		
		if (effect != null)
			pEnemy.pEnemyCorpse = PriterixUtility.ThrowEnemyCorpse(pEnemy, pEnemy.pCorpseThrowHandle, effect.GetDirection());
		else
			pEnemy.pEnemyCorpse = PriterixUtility.ThrowEnemyCorpse(pEnemy, pEnemy.pCorpseThrowHandle, Vector2.zero);
	}
}
