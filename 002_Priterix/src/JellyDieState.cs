/*
 * Death state for the jelly. It runs the shared enemy death entry and can then split the jelly
 * into two spawned instances.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;

public class JellyDieState : EnemyDieState
{
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        // The casts assume the owning enemy is a Jelly; any other EnemyBase would make this line
        // throw.
        if ((pEnemy as Jelly).shouldSpawn)
        {
            GameObject miniJelly1 = (pEnemy as Jelly).spawningPrefab.AcquireInstance(false);
            GameObject miniJelly2 = (pEnemy as Jelly).spawningPrefab.AcquireInstance(false);

            // Both copies are placed on the exact same point, the dying jelly's position at the
            // moment of entry.
            miniJelly1.transform.position = pEnemy.transform.position;
            miniJelly2.transform.position = pEnemy.transform.position;
        }
    }
}
