/*
 * Each frame, makes both door sprites follow whether the UIManager reports itself enabled; until a
 * UIManager exists, the sprites keep their current state.
 */
using UnityEngine;
using Priterix.UI;
using Priterix.Utilities;

namespace Priterix.Home{
    public class ExitDoorIndicator : MonoBehaviour {

        [SerializeField] private SpriteRenderer door_indicator;
        [SerializeField] private SpriteRenderer door_indicator_glow;

        private void Update(){
            if(UIManager.sSingleton != null){
                door_indicator.enabled = UIManager.sSingleton.pEnabled;
                door_indicator_glow.enabled = UIManager.sSingleton.pEnabled;
            }
        }
    }
}
