/*
 * One passive relic icon in the HUD grid, bound to its relic by Initialize, which sets the sprite
 * and logs when the relic activates.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.DivineRelic;

namespace Priterix.UI{
public class PassiveDivineRelicHUDElementComponent : MonoBehaviour{
    public RectTransform pRectTransform{ get; private set; }
    public PassiveDivineRelicBase pDivineRelic{ get; private set; }

    [SerializeField]private Image image_;

    public void Initialize(PassiveDivineRelicBase divine_relic){
        // Pooled elements can be initialized again, so the previous relic's handler is dropped
        // first.
        if(pDivineRelic != null) pDivineRelic.OnActivated -= Divine_relic_OnActivated;
        pDivineRelic = divine_relic;
        image_.sprite = divine_relic.pHUDIcon;
        divine_relic.OnActivated += Divine_relic_OnActivated;
        pRectTransform = GetComponent<RectTransform>();
    }

    private void Divine_relic_OnActivated(){
        Debug.Log(pDivineRelic.pTitle + "Activated!");
    }

}
}
