/*
 * Scene-wide hub, reached through the static Instance_ set in Awake, for each family member's
 * active effect packages and portrait. Awake registers the condition handlers of every possible
 * package, then builds one empty active list and one sprite entry per member. AddEffect and
 * RemoveEffect keep each member's list and the targeted stats' modifiers in step. MoodsChanged
 * tells listeners to redraw, once shortly after start and again whenever UpdateMoodes is called.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HomeSweetHome : MonoBehaviour
{
    public static HomeSweetHome Instance_;
    public List<EffectPackage> possibleEffects;
    public Dictionary<FamilyMembers, List<EffectPackage>> activeEffects;
    public Sprite JohnPic;
    public Sprite LindaPic;
    public Sprite KevinPic;
    public Sprite LucyPic;
    public Sprite MarkPic;
    public Sprite JoeyPic;
    public Dictionary<FamilyMembers, Sprite> sprites;
    public event Action MoodsChanged;

    public void AddEffect(EffectPackage effect)
    {
        // Only the six members set up in Awake have lists, so any other ownerMember makes this
        // lookup throw. The Contains guard makes a repeated add a no-op, so a package's modifiers
        // are never applied twice by this method.
        if (!activeEffects[effect.ownerMember].Contains(effect))
        {
            activeEffects[effect.ownerMember].Add(effect);
            for (int i = 0; i < effect.effects.Length; i++)
            {
                effect.effects[i].effect.pModification.AddModifier(effect.effects[i].modifier);
            }
        }
    }

    public void RemoveEffect(EffectPackage effect)
    {
        // Modifiers are stripped only when the package was in the list, which keeps removal in
        // step with addition.
        if (activeEffects[effect.ownerMember].Contains(effect))
        {
            activeEffects[effect.ownerMember].Remove(effect);
            for (int i = 0; i < effect.effects.Length; i++)
            {
                effect.effects[i].effect.pModification.RemoveModifier(effect.effects[i].modifier);
            }
        }
    }

    void Awake()
    {
        Instance_ = this;
        for (int i = 0; i < possibleEffects.Count; i++)
        {
            possibleEffects[i].RegisterHandlers();
        }
        activeEffects = new Dictionary<FamilyMembers, List<EffectPackage>>();
        activeEffects.Add(FamilyMembers.John, new List<EffectPackage>());
        activeEffects.Add(FamilyMembers.Linda, new List<EffectPackage>());
        activeEffects.Add(FamilyMembers.Kevin, new List<EffectPackage>());
        activeEffects.Add(FamilyMembers.Lucy, new List<EffectPackage>());
        activeEffects.Add(FamilyMembers.Mark, new List<EffectPackage>());
        activeEffects.Add(FamilyMembers.Joey, new List<EffectPackage>());
        sprites = new Dictionary<FamilyMembers, Sprite>();
        sprites.Add(FamilyMembers.John, JohnPic);
        sprites.Add(FamilyMembers.Linda, LindaPic);
        sprites.Add(FamilyMembers.Kevin, KevinPic);
        sprites.Add(FamilyMembers.Lucy, LucyPic);
        sprites.Add(FamilyMembers.Mark, MarkPic);
        sprites.Add(FamilyMembers.Joey, JoeyPic);
    }

    // Use this for initialization
    void Start()
    {
        // The 0.3 s delay lets listeners that subscribe in their own Start, such as the mood
        // panels, be hooked before the first MoodsChanged.
        StartCoroutine(ApplyBegginngMoodChanges(0.30f));
    }

    IEnumerator ApplyBegginngMoodChanges(float time)
    {
        yield return new WaitForSeconds(time);
        if (MoodsChanged != null)
        {
            MoodsChanged();
        }
    }
    public void UpdateMoodes()
    {
        if (MoodsChanged != null)
        {
            MoodsChanged();
        }
    }
}
