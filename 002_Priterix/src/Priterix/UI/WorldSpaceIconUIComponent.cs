/*
 * Fills in a world-space icon's Image sprite and child Text label, or its label and idle
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Priterix.UI
{
    public class WorldSpaceIconUIComponent : MonoBehaviour
    {
        public void InitializeUI(Sprite sprite, string text)
        {
            GetComponent<Image>().sprite = sprite;
            GetComponentInChildren<Text>().text = text;
        }
        public void InitializeUI(string text, bool needs_soul)
        {
            GetComponentInChildren<Text>().text = text;

            // needs_soul picks "Soul_Idle" over the plain "Idle" animator state.
            if (needs_soul)
            {
                GetComponent<Animator>().Play("Soul_Idle");
            }
            else
            {
                GetComponent<Animator>().Play("Idle");
            }
        }
    }
}
