/*
 * Picks a random sprite and random horizontal and vertical flips for this object's SpriteRenderer.
 * It then applies the same index and flips to each listed child, so linked visuals stay matched.
 * This runs at Awake or Start depending on initialize_mode_, or on demand through the event
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;
using Priterix;

namespace Priterix
{
    public class RandomVisualObjectComponent : MonoBehaviour
    {
        /// <summary>
        /// Children index into their own sprites_ lists with this object's index, so each child
        /// list needs at least as many entries as this one.
        /// </summary>
        [SerializeField, Tooltip("Please never modify this in runtime")]
        private List<Sprite> sprites_;
        [SerializeField]
        private ActivationModeEnum initialize_mode_;
        [SerializeField]
        private List<RandomVisualObjectComponent> children_;
        [SerializeField]
        private float flip_horizontal_chance_;
        [SerializeField]
        private float flip_vertical_chance_;

        private void Start()
        {
            if (initialize_mode_ == ActivationModeEnum.AtStart)
            {
                SetRandomSprite();
            }
        }

        private void Awake()
        {
            if (initialize_mode_ == ActivationModeEnum.AtAwake)
            {
                SetRandomSprite();
            }
        }

        public void SetRandomSprite()
        {
            // The integer overload of Range excludes the upper bound; with 3 sprites it returns 0,
            // 1 or 2.
            int selected_index = UnityEngine.Random.Range(0, sprites_.Count);
            bool flip_horizontal = RandomUtility.TryChance(flip_horizontal_chance_);
            bool flip_vertical = RandomUtility.TryChance(flip_vertical_chance_);

            SetSpriteIndex(selected_index, flip_horizontal, flip_vertical);

            for (int i = 0; i < children_.Count; i++)
            {
                // Children get the chosen index directly, so they do not roll their own random
                // values here.
                children_[i].SetSpriteIndex(selected_index, flip_horizontal, flip_vertical);
            }
        }

        public void SetRandomSprite_EventHandler(object sender, object parameter)
        {
            SetRandomSprite();
        }

        public void SetSpriteIndex(int selected_index, bool flip_horizontal, bool flip_vertical)
        {
            // Looked up on every call; the object needs a SpriteRenderer.
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            renderer.sprite = sprites_[selected_index];
            renderer.flipX = flip_horizontal;
            renderer.flipY = flip_vertical;
        }
    }
}
