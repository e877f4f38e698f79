/*
 * Passive relic that, when achieved, adds its serialized stat modifier to the player and places a
 * pooled visual at the player's centerRoot. Nullify releases that visual and removes the modifier.
 */
using UnityEngine;
using Priterix.Effect;

public class StatUPDivineRelic : Priterix.DivineRelic.PassiveDivineRelicBase
{
    [SerializeField]
    private Valrarel.Handle.PrefabHandle VisualObjectHandle_;

    [SerializeField]
    private Priterix.Stat.StatEnumModifier modifier_;
    private GameObject visual_;

    public override void Nullify()
    {
        // visual_ is set only in OnAchieved, so Nullify must come after it.
        Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(visual_.gameObject);
        pPlayer.pStatsComponent.RemoveModifier(modifier_);
    }

    protected override void OnAchieved()
    {
        visual_ = VisualObjectHandle_.AcquireInstance();

        pPlayer.pStatsComponent.AddModifier(modifier_);
        visual_.transform.parent = pPlayer.centerRoot;
        visual_.transform.localPosition = Vector3.zero;
    }
}
