/*
 * Inspector data pairing a player character with the head sprite the HUD shows for it, exposed
 * read-only.
 */
using UnityEngine;
using Priterix.Player;

namespace Priterix.UI{
[System.Serializable]
public class PlayerHUDData{
    [SerializeField]private PlayerCharacterEnum player_character_enum_;
    [SerializeField]private Sprite hud_head_sprite_;

    public PlayerCharacterEnum pPlayerCharacterEnum{ get { return player_character_enum_; } }
    public Sprite HUDHeadSprite{ get { return hud_head_sprite_; } }
}
}
