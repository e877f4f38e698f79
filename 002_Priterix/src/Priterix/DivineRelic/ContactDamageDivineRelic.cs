/*
 * Passive relic that, once achieved, spawns the contact-damage prefab on the player, fed by the
 * player's primary attack damage, and removes it again when nullified.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

namespace Priterix.DivineRelic
{
    public class ContactDamageDivineRelic : PassiveDivineRelicBase
    {
        public GameObject contactDamageObject;
        private ContactDamageComponent contactObject;
        protected override void OnAchieved()
        {
            contactObject = Object.Instantiate(contactDamageObject).GetComponent<ContactDamageComponent>();
            // Parented at the local origin so the damage area moves with the player.
            contactObject.transform.SetParent(pPlayer.transform);
            contactObject.transform.localPosition = Vector3.zero;
            contactObject.Init(pPlayer, pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackDamage));
        }

        public override void Nullify()
        {
            if (contactObject != null)
            {
                // Stops hits during the frames before the deferred Destroy takes effect.
                contactObject.EndDamage();
                Destroy(contactObject.gameObject);
            }
        }
    }
}
