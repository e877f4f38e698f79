/*
 * On use, gives the player an instant heal shrine effect, replacing any active effect.
 */
using UnityEngine;
using Priterix.Sound;

namespace Priterix.Shrines {
	public class InstantRegenerateShrine : ShrineBase {
		protected override void OnAchieved() {
			player.pShrineEffectController.AddEffect(new InstantHealShrineEffect(player, pIcon, shrine_type_));
		}
	}
}
