/*
 * Groups stat modifiers that belong to one family member and switches them on or off by mood
 * ranges. RegisterHandlers must run first: it hooks each condition's change event and subscribes
 * that condition to its stat's invalidation. When a condition's satisfaction flips, the package
 * rechecks every condition. It asks HomeSweetHome to add it when all hold and to remove it when
 * any fails.
 */
using System;
using UnityEngine;
using Valrarel.Data;
using Priterix.GameManager;

[CreateAssetMenu(menuName = "Priterix/Effect/EffectPackage")]
public class EffectPackage : ScriptableObject
{
    public FamilyMembers ownerMember;
    public string effectName;
    public StatEffect[] effects;
    public Condition[] conditions;
    bool isActive;

	public void RegisterHandlers()
    {
        for (int i = 0; i < conditions.Length; i++)
        {
            conditions[i].OnSatisfactionChange += checkConditions;
			conditions[i].registerConditionChecks();
		}
    }

    void checkConditions()
    {
        for (int i = 0; i < conditions.Length; i++)
        {
            // One unmet condition is enough to withdraw the package, and the later conditions are
            // not checked.
            if (!conditions[i].IsSatisfied)
            {
                HomeSweetHome.Instance_.RemoveEffect(this);
				isActive = false;
				return;
            }
        }
        isActive = true;
        HomeSweetHome.Instance_.AddEffect(this);
    }
}

[Serializable]
public class Condition
{
    private bool isSatisfied_ = false;
    public event Action OnSatisfactionChange;
    public StatAssetBase targetMoodAsset;
    [Range(-100, 100)]
    public int moodBeginValue;
    [Range(-100, 100)]
    public int moodEndValue;
	
    public bool IsSatisfied
    {
        get
        {
            return isSatisfied_;
        }
        set
        {
			// Only a real flip raises the event, so stat updates that stay inside or outside the
			// range don't trigger a recheck of the package.
			if (isSatisfied_ != value)
			{
				isSatisfied_ = value;
				if (OnSatisfactionChange != null)
				{
					OnSatisfactionChange();
				}
			}
        }
    }

	public void registerConditionChecks()
    {
        targetMoodAsset.OnStatValueInvalidate += checkCondition;
    }
    void checkCondition(IStat stat)
    {
        // Both bounds are inclusive: with begin -20 and end 20, a value of 20 satisfies the
        // condition and 21 does not.
        this.IsSatisfied = ((targetMoodAsset.GetValue() >= moodBeginValue) &&
            (targetMoodAsset.GetValue() <= moodEndValue));
    }
}
