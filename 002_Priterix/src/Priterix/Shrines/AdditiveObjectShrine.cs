/*
 * On use, gives the player an effect holding a new instance of additiveObject that lasts for the
 * duration stat; adding it clears any effect already active.
 */
using UnityEngine;
using FMODUnity;
using Priterix.Sound;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Utilities;

namespace Priterix.Shrines {
	public class AdditiveObjectShrine : ShrineBase {

		[SerializeField] private StatNodeReference duration;
		[SerializeField] private PrefabHandle additiveObject;

		protected override void OnAchieved() {
			player.pShrineEffectController.AddEffect(
				new AdditiveGameObjectShrineEffect(
					player,
					pIcon,
					additiveObject.AcquireInstance(),
					duration,
					shrine_type_
				)
			);
		}
	}
}
