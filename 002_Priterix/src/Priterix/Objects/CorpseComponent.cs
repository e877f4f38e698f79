/*
 * Makes a corpse that drops its loot once. Acquiring it enables interaction and picks a random
 * sprite, and the first interaction plays a sound, drops the loot and disables interaction until
 * the next acquire.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Utilities;
using Priterix.Morta;


namespace Priterix.Objects
{
public class CorpseComponent : MonoBehaviour
{
    private bool m_enabled;

    [SerializeField]
    Utilities.InGameInteractibleComponent interactible_component_;
    [SerializeField]
    Loot.LootDropperComponent m_lootContainerComponent;
    SpriteRenderer m_spriteRenderer;
    int m_choosedSpriteIndex;
    [SerializeField]
    Sprite[] m_sprites;

    public CorpseComponent() { }

    public void OnCreated_EventHandler(object sender, object parameter)
    {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }


    public void OnAcquired_EventHandler(object sender, object parameter)
    {
        m_enabled = true;
        interactible_component_.enabled = true;

        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
        // chosen; m_sprites needs at least one entry.
        m_spriteRenderer.sprite = m_sprites[Random.Range(0, m_sprites.Length)];
    }
    
    public void Interact_EventHandler(object sender, object parameter)
    {
        if (!m_enabled) { return; }

        Valrarel.Utilities.FMODUtility.PlayFMODOneShot(transform, "event:/Items/Loot/Interact");
        m_lootContainerComponent.Drop(parameter as MonoBehaviour, Vector2.down);
        interactible_component_.enabled = false;
        m_enabled = false;
    }
}

}
