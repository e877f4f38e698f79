/*
 * Scrolls a fog sprite along local x at a fixed speed in level time and jumps it back to its
 * source x when it passes its destination. An optional curve sets its alpha from its progress
 * along that span. The sprite renderer is fetched in Awake, in Start, or by InitializeFog,
 * depending on the activation mode.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Fog
{
    public class FogComponent : MonoBehaviour
    {
        [SerializeField]
        private float speed_;
        [SerializeField]
        private float destination_x_;
        [SerializeField]
        private Valrarel.ActivationModeEnum activation_mode_ = Valrarel.ActivationModeEnum.Manual;
        [SerializeField]
        private float source_x_;
        [SerializeField]
        private bool use_alpha_curve_;
        [SerializeField]
        private AnimationCurve alpha_curve_;

        Transform transform_;
        SpriteRenderer sprite_renderer_;

        /// <summary>
        /// Fog always moves along local x; the sign of speed_ picks left or right.
        /// </summary>
        private static Vector3 sDirection = new Vector3(1, 0, 0);

        public Vector2 pSize
        {
            get
            {
                // The size is the sprite's rect, in sprite pixels.
                Rect rect = sprite_renderer_.sprite.rect;
                return new Vector2(rect.width, rect.height);
            }
        }

        /// <summary>
        /// Overwrites the serialized source, destination and speed, and applies the given material
        /// and colour to the renderer.
        /// </summary>
        public void InitializeFog(Material material, float speed, Color color, float source_x, float destination_x)
        {
            source_x_ = source_x;
            destination_x_ = destination_x;
            speed_ = speed;
            sprite_renderer_ = GetComponent<SpriteRenderer>();
            sprite_renderer_.material = material;
            sprite_renderer_.color = color;
        }

        // Use this for initialization
        void Awake()
        {
            transform_ = transform;
            if(activation_mode_ == Valrarel.ActivationModeEnum.AtAwake)
            { 
                sprite_renderer_ = GetComponent<SpriteRenderer>();
            }
        }

        void Start()
        {
            if (activation_mode_ == Valrarel.ActivationModeEnum.AtStart)
            {
                sprite_renderer_ = GetComponent<SpriteRenderer>();
            }
        }

        // Update is called once per frame
        void Update()
        {
            transform_.localPosition += sDirection * speed_ * Time.pLevel.pDeltaTime;
            if(use_alpha_curve_)
            {
                // Progress is 0 at source_x_ and 1 at destination_x_. For example, with a source
                // of 0, a destination of 100 and x at 25, the curve is evaluated at 0.25.
                float alpha_curve_arg = (transform_.localPosition.x - source_x_) / (destination_x_ - source_x_);
                SetAlpha(alpha_curve_.Evaluate(alpha_curve_arg));
            }
            float sign = Mathf.Sign(speed_);

            Vector3 position = transform_.localPosition;
            // Multiplying by the sign makes one test work both ways: with a negative speed, it
            // fires when x drops below the destination.
            if (sign * position.x > sign * destination_x_)
            {
                position.x = source_x_;
                transform_.localPosition = position;
            }
        }

        void SetAlpha(float alpha_value)
        {
            // Keeps the renderer's RGB and replaces only alpha.
            Color color = sprite_renderer_.color;
            sprite_renderer_.color = new Color(color.r, color.g, color.b, alpha_value);
        }
    }
}
