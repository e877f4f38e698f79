/*
 * Mood panel for one member. Each time HomeSweetHome raises MoodsChanged, it slides the indicator
 * to match the member's mood, prints the value and rebuilds a stacked list of tiles from that
 * member's active effect packages.
 */
using alrodor;
using Valrarel.Data;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMoodUI : MonoBehaviour
{
    public Image indicator;
    HomeSweetHome hsh;
    Text text;
    public FamilyMembers memberType;
    public Sprite image;
    public Transform EffectsParent;
    public EffectUI effectUI;
    public StatAssetBase moodAsset;
    float minX = -317;
    float maxX = -217;


    /// <summary>
    /// Maps mood -100..100 onto 0..1: a mood of 50 gives 150 / 200 = 0.75.
    /// </summary>
    float normalizedMood { get { return (moodAsset.GetValue() + 100.0f) / 200.0f; } }

    void Start()
    {
        hsh = HomeSweetHome.Instance_;
        hsh.MoodsChanged += UpdateValues;
        text = GetComponentInChildren<Text>();
    }

    void Update()
    {

    }
    void UpdateValues()
    {
        float normalizedMood = this.normalizedMood;
        // With minX -317 and maxX -217, a normalized 0.75 places the indicator at -317 + 75 =
        // -242.
        indicator.transform.localPosition = new Vector3(minX + normalizedMood * (maxX - minX),
            indicator.transform.localPosition.y, 0);
        text.text = moodAsset.GetValue().ToString();
        DrawEvents();
    }
    public void DrawEvents()
    {
        // Old tiles are destroyed first; Destroy takes effect at frame end. New tiles stack
        // downward 10 units apart, one for each active package of memberType.
        EffectUI[] effectUis = EffectsParent.GetComponentsInChildren<EffectUI>();
        for (int i = 0; i < effectUis.Length; i++)
        {
            Destroy(effectUis[i].gameObject);
        }
        for (int i = 0; i < HomeSweetHome.Instance_.activeEffects[memberType].Count; i++)
        {
            GameObject go = Instantiate(effectUI.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = EffectsParent;
            go.transform.localPosition = new Vector3(0, i * -10, 0);
            go.GetComponent<EffectUI>().SetEffect(HomeSweetHome.Instance_.activeEffects[memberType][i]);
        }
    }
}
