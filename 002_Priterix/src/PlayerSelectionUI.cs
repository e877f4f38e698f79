/*
 * A selection button makes its relativeMember MissionManager's chosen member and scales itself up
 * by a tenth. Choosing the member that is already chosen clears the choice to AnyOne instead, and
 * only OnDeselected restores normal scale.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayerSelectionUI : MonoBehaviour {
    Button button;
    public FamilyMembers relativeMember;
    void Awake()
    {
        button = GetComponent<Button>();
    }
    public void OnSelected()
    {
        if (MissionManager.Instance.selectedFamilyMember != relativeMember)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            MissionManager.Instance.selectedFamilyMember = relativeMember;
        }
        else
        {
            MissionManager.Instance.selectedFamilyMember = FamilyMembers.AnyOne;
        }
    }
    public void OnDeselected()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
