/*
 * Shows an inventory item's count, rechecking it every half second of level time and playing the
 * increase or reduction animation when it changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.Inventory;


public class TempInvAssetCountText : MonoBehaviour
{

    [SerializeField]
    private InventoryItemHandle item_;
    [SerializeField]
    private Text text_;

    [SerializeField]
    private Animator animator_;
    [SerializeField]
    private string reduction_animation_name_;
    [SerializeField]
    private string increase_animation_name_;

    private int last_count_;
    /// <summary>
    /// Starts below zero so that the first Update at a non-negative time refreshes at once.
    /// </summary>
    private float last_check_ = -10;

    private void Update()
    {
        if(Time.pLevel.pTime > last_check_)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        last_check_ = Time.pLevel.pTime + 0.5f;
        int _newCount = InventoryComponent.sSingleton.GetItemCount(item_);

        text_.text = _newCount.ToString();

        // last_count_ starts at 0, so a first reading of 3 plays the increase animation; an empty
        // animation name skips it.
        if (_newCount > last_count_ && !string.IsNullOrEmpty(increase_animation_name_))
        {
            animator_.Play(increase_animation_name_);
        }
        else if (last_count_ > _newCount && !string.IsNullOrEmpty(reduction_animation_name_))
        {
            animator_.Play(reduction_animation_name_);
        }

        last_count_ = _newCount;
    }
}
