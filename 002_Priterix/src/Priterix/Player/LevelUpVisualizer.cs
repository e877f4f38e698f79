/*
 * Keeps a child effect object hidden until Visualize turns it on. ShrinkTime and Hide bracket a
 * time-scale change through the shared handle, and Damage forwards to the parent player.
 */
using UnityEngine;

namespace Priterix.Player
{
    public class LevelUpVisualizer : MonoBehaviour
    {
        [SerializeField]
        Priterix.TimeScale.TimeScaleHandle time_handle_;
        Animator mAnimator;
        SpriteRenderer mSpriteRenderer;
        Priterix.Player.PlayerBase mPlayer;

        void Awake()
        {
            mAnimator = GetComponent<Animator>();
            mSpriteRenderer = GetComponent<SpriteRenderer>();
            mPlayer = GetComponentInParent<Priterix.Player.PlayerBase>();
        }

        void Start()
        {
            // Awake has already cached the references by the time Start hides the object, so they
            // stay usable while it is inactive.
            gameObject.SetActive(false);
        }

        public void Visualize()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            // This Pop pairs with the Push in ShrinkTime, so ShrinkTime must run before each Hide.
            time_handle_.Pop();
            gameObject.SetActive(false);
        }

        public void Shake()
        {
            Priterix.CameraManager.CameraShakeComponent.sSingleton.Shake(Priterix.CameraManager.CameraShakeTypeEnum.Perlin, 0.5f, 0.1f, 4f);
        }

        public void ShrinkTime()
        {
            time_handle_.Push();
        }

        public void Damage()
        {
            mPlayer.LevelUpDamage();
        }
    }
}
