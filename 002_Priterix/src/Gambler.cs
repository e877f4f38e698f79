/*
 * A trader who asks for a random amount of one configured item, or for one random divine relic,
 * and in return rolls his loot dropper. Discovery picks the first demand. An interaction checks
 * and takes the price, plays Refuse when it cannot be paid, and otherwise plays Give or Null
 * depending on whether the drop succeeded. After InteractibleInterval seconds Update picks a new
 * demand. BeforeFirstUpdate turns the sprite toward the room's entrance, and trigger events show
 * and hide an icon.
 */
using System;
using UnityEngine;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Utilities;

public class Gambler : MonoBehaviour
{
    [SerializeField]
    private Animator animator_;
    [SerializeField]
    private LootDropperComponent lootDropper_;

    [SerializeField]
    private InGameInteractibleComponent interactible_;

    [SerializeField] private float InteractibleInterval = 1.0f;
    [SerializeField]
    private RequirementSet[] requirements;
    [SerializeField]
    private bool hungersDivineRelic;
    [SerializeField]
    private SpriteRenderer spriteRenderer_;
    [SerializeField]
    private Animator iconAnimator_;
    /// <summary>
    /// Current demand: an index into requirements and the amount of that item asked for.
    /// </summary>
    private int chosenIndex;
    private int chosenAmount;
    private float lastInteractionTime;
    private bool isInCoolDown;



    public void OnAcquired(object sender, object parameter)
    {
        isInCoolDown = false;
        iconAnimator_.gameObject.SetActive(false);
    }
    public void BeforeFirstUpdate(object sender, object parameter)
    {
        // Facing is worked out only in GameMode; in other modes the sprite keeps its default
        // orientation.
        if (Priterix.GameManager.GameManagerComponent.sSingleton.pMode != Priterix.GameManager.GameModeEnum.GameMode)
        {
            return;
        }

        Vector2 center_position;
        var room = Architect.GetRoomByParent(this);
        var entering_door = Architect.GetRoomEnteringDoor(room.pTileContainerID);
        if (entering_door == null)
        {
            center_position = Architect.LocationToPosition(room.pArea.center);
        }
        else
        {
            center_position = entering_door.transform.position;
        }
        // The sprite flips when the gambler stands to the right of the entering door, or of the
        // room centre when there is no door, so he faces toward it.
        spriteRenderer_.flipX = transform.position.x > center_position.x;
    }
    
    public void OnDiscoveryChanged(object sender, object parameter)
    {
        // A demand is picked only when discovery becomes true while the component is active.
        if(isActiveAndEnabled && (bool)parameter)
        {
            RequireMore();
        }
    }

    private void RequireMore()
    {
        chosenIndex = UnityEngine.Random.Range(0, requirements.Length);
        // Unity's integer Random.Range excludes its upper bound, so minReq 2 and maxReq 5 give 2,
        // 3 or 4.
        chosenAmount = UnityEngine.Random.Range(requirements[chosenIndex].minReq, requirements[chosenIndex].maxReq);
    }

    public void OnIconTriggerEnter(object sender, object parameter)
    {
        iconAnimator_.gameObject.SetActive(true);
        iconAnimator_.Play("IconStart");
    }
    
    public void OnIconTriggerExit(object sender, object parameter)
    {
        iconAnimator_.Play("IconEnd");
    }

    public void IconEndAnimationOver(object sender, object paratmeters)
    {
        iconAnimator_.gameObject.SetActive(false);
    }

    public void OnInteraction(object sender, object parameter)
    {
        // With hungersDivineRelic set, the requirements are ignored and one relic is taken
        // instead.
        if(!hungersDivineRelic)
        {
            int numberOfRequiredItems = InventoryComponent.sSingleton.GetItemCount(requirements[chosenIndex].item);
            if (numberOfRequiredItems < chosenAmount)
            {
                animator_.Play("Refuse");
                return;
            }
            InventoryComponent.sSingleton.RemoveItem(requirements[chosenIndex].item, chosenAmount);
        }
        else
        {
            if(!RemoveRelic())
            {
                animator_.Play("Refuse");
                return;
            }
        }
       
        // The handlers are attached only for the length of this Drop call, so only events raised
        // during it play Give or Null.
        lootDropper_.OnItemDropped += OnDropped;
        lootDropper_.OnDropChanceFailed += OnDidntDrop;
        lootDropper_.Drop(this, new Vector2(0, -30));
        lootDropper_.OnItemDropped -= OnDropped;
        lootDropper_.OnDropChanceFailed -= OnDidntDrop;
        // Starts the interval after which Update rolls a new demand.
        isInCoolDown = true;
        lastInteractionTime = Time.pLevel.pTime;
    }
    private void OnDropped(LootTypeEnum lootType, LootDropperComponent dropper)
    {
        animator_.Play("Give");
    }

    private void OnDidntDrop(LootDropperComponent dropper)
    {
        animator_.Play("Null");
    }


    void Start()
    {
        if (Priterix.GameManager.GameManagerComponent.sSingleton.pMode == Priterix.GameManager.GameModeEnum.EditorMode)
        {
            // In editor mode the demand is picked at start, as if the gambler had just been
            // discovered.
            OnDiscoveryChanged(this, true);
        }
    }

    void Update()
    {
        // Example: an interaction at 10 with an interval of 1 gives a new demand on the first
        // frame after 11.
        if(isInCoolDown && Time.pLevel.pTime > lastInteractionTime + InteractibleInterval)
        {
            isInCoolDown = false;
            RequireMore();
        }
    }

    /// <summary>
    /// Takes one divine relic chosen uniformly from the inventory and returns false when there is
    /// none.
    /// </summary>
    static private bool RemoveRelic()
    {
        var divineRelics = InventoryComponent.sSingleton.GetItemsOfType<DivineRelicInventoryItemHandle>();
        if(divineRelics.Count == 0)
        {
            return false;
        }
        var divineRelic = divineRelics[UnityEngine.Random.Range(0, divineRelics.Count)];
        InventoryComponent.sSingleton.RemoveItem(divineRelic);
        return true;
    }
}
