/*
 * Tile for one effect package: shows its name and one description line per modifier, and shows its
 * popup while the pointer is over it.
 */
using UnityEngine;
using UnityEngine.UI;


public class EffectUI : MonoBehaviour
{
    public Image popUP;
    public Text EffectDesc;
    public Text EffectName;


    public void SetEffect(EffectPackage package)
    {
        EffectName.text = package.effectName;
        string effectAff = string.Empty;
        for (int i = 0; i < package.effects.Length; i++)
        {
            // The sign is written separately and the size through Abs, so a pValue of -5 gives "-
            // 5 " followed by the effect name.
            effectAff += package.effects[i].modifier.pValue >= 0 ? "+" : "-";
            effectAff += " " + Mathf.Abs(package.effects[i].modifier.pValue) + " ";
            effectAff += package.effects[i].effect.ToString();
            effectAff += "\n";
        }
        EffectDesc.text = effectAff;
    }

    public void OnMouseEnter()
    {
        popUP.gameObject.SetActive(true);
    }
    public void OnMouseExit()
    {
        popUP.gameObject.SetActive(false);
    }
}
