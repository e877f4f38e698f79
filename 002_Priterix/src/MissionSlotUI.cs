/*
 * A mission slot holds one family member and shows that member's sprite, or the empty image when
 * it holds AnyOne. On click it reads MissionManager's chosen member. With none chosen, it empties
 * a filled slot. Otherwise it takes the chosen member, clears the choice and passes itself to the
 * manager's RemoveAssignedPlayerFromOtherSlots. Side-quest slots also add or remove the member on
 * the parent MissionUI's assingnedMembers list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MissionSlotUI : MonoBehaviour {

    public Sprite emptyImage;

    Image image;
    public MissionGrades grade;

    /// <summary>
    /// AnyOne marks an empty slot; the field starts empty without going through the setter, so the
    /// image keeps its own sprite until the property is first set.
    /// </summary>
    FamilyMembers assignedMember_ = FamilyMembers.AnyOne;
    void Awake()
    {
        image = GetComponent<Image>();
    }

    public FamilyMembers assignedMember {
        get { return assignedMember_; }
        set
        {
            if(value != FamilyMembers.AnyOne)
            {
                image.sprite = HomeSweetHome.Instance_.sprites[value];
            }
            else
            {
                image.sprite = emptyImage;
            }
            assignedMember_ = value;
        }
    }
    public void OnClick()
    {
        if(MissionManager.Instance.selectedFamilyMember == FamilyMembers.AnyOne)
        {
            if(assignedMember_ != FamilyMembers.AnyOne)
            {
                switch(grade)
                {
                    case MissionGrades.MainRun:
                        break;
                    case MissionGrades.SideKick:
                        break;
                    case MissionGrades.SideQuest:
                        // This must run before the slot is cleared below, since it removes the
                        // member the slot still holds.
                        transform.parent.GetComponent<MissionUI>().assingnedMembers.Remove(assignedMember_);
                        break;
                }
                assignedMember = FamilyMembers.AnyOne;
            }
        }
        else
        {
            if(grade == MissionGrades.SideQuest && assignedMember_ != FamilyMembers.AnyOne)
            {
                transform.parent.GetComponent<MissionUI>().assingnedMembers.Remove(assignedMember_);
            }
            assignedMember = MissionManager.Instance.selectedFamilyMember;
            MissionManager.Instance.selectedFamilyMember = FamilyMembers.AnyOne;
            MissionManager.Instance.RemoveAssignedPlayerFromOtherSlots(this);
            switch(grade)
            {
                case MissionGrades.MainRun:
                    break;
                case MissionGrades.SideKick:
                    break;
                case MissionGrades.SideQuest:
                    transform.parent.GetComponent<MissionUI>().assingnedMembers.Add(assignedMember_);
                    break;
            }
        }
    }
}
