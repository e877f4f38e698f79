/*
 * Drives a health bar above one enemy. CreateHUD takes an instance from the enemy health handle,
 * registers it with WorldSpaceCanvas and binds the enemy. SetHealthPoint scales the bar, and
 * RemoveHUD unregisters it. The canvas keeps the bar at this object's position while IsActive
 * holds.
 */
using Valrarel.Events;
using UnityEngine;
using UnityEngine.UI;
using Priterix.Enemy;

namespace Priterix.UI
{
    public class EnemyHudController : MonoBehaviour, IWorldSpaceUIController
    {
        float health_point_;
        Transform bar_transform;
        Transform health;
        EnemyBase enemy_;

        public Vector3 GetWorldSpacePosition()
        {
            return transform.position;
        }

        public bool DestroyUIWhenNotActive()
        {
            return true;
        }

        /// <summary>
        /// False after RemoveHUD clears enemy_ or once the enemy dies, so the canvas removes the
        /// bar on its next Update.
        /// </summary>
        public bool IsActive()
        {
            return enemy_ != null && enemy_.pIsAlive;
        }

        /// <summary>
        /// point is a fraction of the bar's width, e.g. 0.4 draws it 40% wide; exactly 1 hides the
        /// whole health object, so full health shows nothing.
        /// </summary>
        public void SetHealthPoint(float point)
        {
            health_point_ = point;
            bar_transform.localScale = new Vector3(point, 1, 1);
            if (health_point_ == 1)
            {
                health.gameObject.SetActive(false);
            }
            else
            {
                health.gameObject.SetActive(true);
            }
        }

        public void CreateHUD(EnemyBase enemy)
        {
            var enemy_health_handle = UIStaticDataContainer.sSingleton.pEnemyHealthHandle;
            var health_go = enemy_health_handle.AcquireInstance();
            health = health_go.transform;
            bar_transform = health.GetChild(0).transform;
            bar_transform.localScale = Vector3.one;
            
            WorldSpaceCanvas.sSingleton.AddItem(this, health_go.transform);

            ShowHUD();
            // The bar starts hidden until SetHealthPoint receives a value other than 1.
            health.gameObject.SetActive(false);
            enemy_ = enemy;
        }
        public void RemoveHUD()
        {
			WorldSpaceCanvas.sSingleton.RemoveItem(this);
            enemy_ = null;
        }

        public void HideHUD()
        {
            health.GetComponentInChildren<Image>().enabled = false;
        }

        public void ShowHUD()
        {
            health.GetComponentInChildren<Image>().enabled = true;
        }
		public void OnRelease_EventHandler(object sender, object parameter)
		{
			RemoveHUD();
		}
    }
}
