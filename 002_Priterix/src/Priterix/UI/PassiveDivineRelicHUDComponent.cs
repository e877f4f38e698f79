/*
 * Lays out HUD icons for the player's passive divine relics in a grid. Initialize subscribes to
 * the relic container, and each added relic gets a pooled element that is parented here and placed
 * by UpdatePlacements. Every element watches its relic's pooled object; when that relic is
 * released, the element is removed and returned to the pool, and the grid is laid out again.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.DivineRelic;
using Valrarel.Pool;
using Priterix.Player;

namespace Priterix.UI{
public class PassiveDivineRelicHUDComponent : MonoBehaviour{

    [SerializeField]private RectTransform top_left_position_;
    /// <summary>
    /// Icons per grid row; it is also the divisor in UpdatePlacements.
    /// </summary>
    [SerializeField]private int each_line_items_count_;
    [SerializeField]private float horizontal_distance_;
    [SerializeField]private float vertical_distance_;
    private List<PassiveDivineRelicHUDElementComponent> active_divine_relics_;

    /// <summary>
    /// Created here so UpdatePlacements, which OnValidate also calls, always has a list.
    /// </summary>
    public PassiveDivineRelicHUDComponent(){
        active_divine_relics_ = new List<PassiveDivineRelicHUDElementComponent>();
    }

    private void OnValidate(){
        UpdatePlacements();
    }

    public void Initialize(PlayerBase player){
        player.pDivineRelicContainer.OnPassiveDivineRelicAdded += DivineRelicContainerComponent_OnPassiveDivineRelicAdded;
        
    }
    public void FinalizeForPool(PlayerBase player){
        player.pDivineRelicContainer.OnPassiveDivineRelicAdded -= DivineRelicContainerComponent_OnPassiveDivineRelicAdded;

    }
    
    void DivineRelicContainerComponent_OnPassiveDivineRelicAdded(PassiveDivineRelicBase divine_relic){
        RegisterDivineRelic(divine_relic);
    }

    /// <summary>
    /// Row-major from top_left_position_: with 3 per line, index 4 gives column 4 % 3 = 1 and row
    /// -4 / 3 = -1, so rows step by negative vertical_distance_.
    /// </summary>
    private void UpdatePlacements(){
        for(int ii = 0; ii < active_divine_relics_.Count; ++ii){
            int hoz_index = ii % each_line_items_count_;
            int ver_index = -ii / each_line_items_count_;
            active_divine_relics_[ii].pRectTransform.anchoredPosition3D = top_left_position_.anchoredPosition3D + new Vector3(hoz_index * horizontal_distance_, ver_index * vertical_distance_, 0);
        }
    }

    public PassiveDivineRelicHUDElementComponent RegisterDivineRelic(PassiveDivineRelicBase divine_relic){
        var static_data = HUDStaticDataContainer.sSingleton;
        var game_object = static_data.pDivineRelicPrefab.AcquireInstance(divine_relic.pTitle);
        // SetParent keeps world scale, so scale is reset to one under this parent.
        game_object.transform.SetParent(transform);
        game_object.transform.localScale = Vector3.one;
        var hud_divine_relic = game_object.GetComponent<PassiveDivineRelicHUDElementComponent>();
        hud_divine_relic.Initialize(divine_relic);
        AddDivineRelicHUDElement(hud_divine_relic);
        return hud_divine_relic;
    }
    private void AddDivineRelicHUDElement(PassiveDivineRelicHUDElementComponent hud_element){
        active_divine_relics_.Add(hud_element);
        (hud_element.pDivineRelic.GetComponent<PooledObjectComponent>()).OnNextReleasing += PlayerPassiveDivineRelicHUDComponent_OnNextReleasing;
        UpdatePlacements();
    }
    private void PlayerPassiveDivineRelicHUDComponent_OnNextReleasing(PooledObjectComponent pooled_object){
        RemoveDivineRelicHUDElement(pooled_object.GetComponent<PassiveDivineRelicBase>());
    }
    private void RemoveDivineRelicHUDElement(PassiveDivineRelicBase divine_relic){
        var hud_divine_relic = active_divine_relics_.Find((element) => { return element.pDivineRelic == divine_relic; });
        RemoveDivineRelicHUDElement(hud_divine_relic);
    }
    private void RemoveDivineRelicHUDElement(PassiveDivineRelicHUDElementComponent hud_element){
        active_divine_relics_.Remove(hud_element);
        ObjectPool.sSingleton.ReleaseInstance(hud_element.gameObject);
        // Laying out again closes the gap left by the removed element.
        UpdatePlacements();
    }
}
}
