/*
 * A pickup variant spawned as thrown loot. Its trigger is turned off whenever an asset is assigned
 * and turned on only when the throw ends, so it cannot be picked up in mid-flight. When the throw
 * starts, every listed animator gets a random drop variant and replays the Drop state from the
 * beginning. It also stores a GUID given through SetGuid.
 */
namespace Priterix.Inventory
{
    public class LootInventoryItemComponent : InventoryItemComponent, Valrarel.Handle.IGuidSet, VFX.Throw.IThrowable
    {
        [UnityEngine.SerializeField]
        private System.Collections.Generic.List<UnityEngine.Animator> animators_;
        [UnityEngine.SerializeField]
        private int drop_animation_count_;
        [UnityEngine.SerializeField]
        private int idle_animation_count_;

        public void ThrowEnded(VFX.Throw.ThrowEffect throw_effect)
        {
            trigger_.enabled = true;
        }

        public void ThrowNotification(VFX.Throw.ThrowEffect throw_effect, int notification)
        {
        }

        public void ThrowStarted(VFX.Throw.ThrowEffect throw_effect)
        {
            for (int x = 0; x < animators_.Count; x++)
            {
                var anim = animators_[x];

                // The integer overload of Random.Range excludes its upper bound, so values run
                // from 0 to drop_animation_count_ - 1, and a count of 0 or 1 always gives 0.
                anim.SetInteger("drop_animation_select", UnityEngine.Random.Range(0, drop_animation_count_));
                anim.Play("Drop", 0, 0);
            }
        }

        public void ThrowStarting(VFX.Throw.ThrowEffect throw_effect)
        {
        }

        public void ThrowUpdate(VFX.Throw.ThrowEffect throw_effect)
        {
        }

        public override void SetAsset(InventoryItemHandle asset, int count)
        {
            base.SetAsset(asset, count);
            trigger_.enabled = false;
        }

        protected override void OnInteract_EventHandler(object sender, object parameter)
        {
            base.OnInteract_EventHandler(sender, parameter);
        }

        public void SetGuid(string guid)
        {
            guid_ = guid;
        }


        private string guid_;
    }
}
