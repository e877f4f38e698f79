/*
 * Drives a champion enemy's glow. Activate switches the stroke outlines, particle renderers, skull
 * sprite and this component on or off, copying pColor into them, so pColor should be set first.
 * While enabled, Update pulses the stroke alpha along stroke_pulse_ on the enemy clock. Once the
 * spawn interval has passed and the spawn_chance_ curve roll succeeds, it spawns a flame effect at
 * a random point in a trapezoid above the object. Discovery events restart the particle animators
 * at random phases.
 */
using UnityEngine;
using UnityEngine.Profiling;

using Valrarel.Utilities;
using Valrarel;
using Valrarel.Handle;

namespace Priterix.Champion
{
    public class ChampionGeneralVisualEffectComponent : MonoBehaviour
    {
        [SerializeField] PrefabHandle effect_;
        [SerializeField] RangeValue spawn_interval_;

        [SerializeField] AnimationCurve stroke_pulse_;
        [SerializeField] AnimationCurve spawn_chance_;
        [SerializeField] bool spawn_ = true;
        [SerializeField] float stroke_thinkness_ = 0.004f;
        [SerializeField] MaterialPropertyBlockSetterComponent[] affected_stroke_components_;

        /// <summary>
        /// Top-edge width of the spawn area as a fraction of spawn_area_.width. Spawn interpolates
        /// between the full width at the object's height and this fraction at the top.
        /// </summary>
        [SerializeField] float upper_bounds_width_ratio_;
        [SerializeField] Rect spawn_area_;
        [SerializeField] SpriteRenderer[] particle_renderers_;
        [SerializeField] Animator[] particle_animators_;
        [SerializeField] SpriteRenderer skull_;
        

        /// <summary>
        /// The enemy time after which the next spawn may happen. It starts at 0, so at first only
        /// the chance roll gates spawning.
        /// </summary>
        float next_spawn_time_;



        const string kStrokeSizeProperty = "stroke_pixel_size_";
        const string kStrokeColorProperty = "stroke_color_";

        const string kParticleAnimationState = "Champion - Flames of awesomeness";
        bool is_active_;

        public bool pIsActive
        {
            get { return is_active_; }
        }
        public SpriteRenderer pSkull
        {
            get { return skull_; }
        }
        public PrefabHandle pSkullDestroyEffect
        {
            get;
            set;
        }
        public Color pColor { get; set; }

        public Sprite pSkullSprite
        {
            get { return skull_.sprite; }
            set { skull_.sprite = value; }
        }
        /// <summary>
        /// A null stroke entry logs this object's full hierarchy name and pauses the editor with
        /// Debug.Break.
        /// </summary>
        public void Activate(bool state)
        {
            foreach (var item in affected_stroke_components_)
            {
                if (item == null)
                {
                    Debug.LogError(LogUtility.GetGameObjectFullName(gameObject));
                    Debug.Break();
                }
                item.pStrokeColor = pColor;
                if(state)
                    item.EnableStroke();
                else
                    item.DisableStroke();
            }
            foreach (var item in particle_renderers_)
            {
                item.enabled = state;
                item.color = pColor;
            }
            // Disabling the component stops Update, which halts both the pulsing and the flame
            // spawning.
            this.enabled = state;
            skull_.gameObject.SetActive(state);
            skull_.color = pColor;
            is_active_ = state;
        }

        /// <summary>
        /// The parameter must be a boxed bool, or the cast throws. Each animator restarts the flame
        /// state at a random normalized time in [0, 1], which puts the animators out of step.
        /// </summary>
        public void OnDiscoveryChanged_EventHandler(object sender, object parameter)
        {
            if (isActiveAndEnabled && (bool)parameter)
            {
                foreach (var item in particle_animators_)
                {
                    item.Play(kParticleAnimationState, -1, Random.Range(0f, 1f));
                }
            }
        }
        void Update()
        {
            // The chance comes from the spawn_chance_ curve evaluated at the absolute enemy time,
            // and it is rolled only once the interval has passed.
            if (spawn_ && Time.pEnemy.pTime > next_spawn_time_ && RandomUtility.TryChance(spawn_chance_.Evaluate(global::Time.pEnemy.pTime)))
            {
                Spawn();
            }
            // The stroke alpha is pColor's alpha scaled by the pulse curve. For example, an alpha
            // of 1 and a curve value of 0.4 give 0.4. Thickness and color are reapplied every
            // frame.
            Color stroke_color = new Color(pColor.r, pColor.g, pColor.b, pColor.a * stroke_pulse_.Evaluate(global::Time.pEnemy.pTime));
            foreach (var item in affected_stroke_components_)
            {
                item.pStrokeThickness = stroke_thinkness_;
                item.pStrokeColor = stroke_color;
            }
            foreach (var item in particle_renderers_)
            {
                item.color = stroke_color;
            }
        }

        void Spawn()
        {
            // Scheduling the next spawn here makes each flame wait a fresh random interval.
            next_spawn_time_ = global::Time.pEnemy.pTime + spawn_interval_.GetRandomFloat();

            Vector2 center = transform.position;

            float y_ratio = Random.Range(0f, 1f); //ratio of growth UP from center ([0,center.y-bottom] or [0,top-center.y])
            float y = center.y + y_ratio * spawn_area_.height;
            float side_ratio = Random.Range(0f, 1f); //RIGHT or LEFT growth from the center ([0,1])

            // The half-width shrinks linearly from width/2 at the bottom to ratio*width/2 at the
            // top, and 2*side_ratio-1 maps the side roll to [-1, 1]. For example, with width 2,
            // ratio 0.5 and y_ratio 0.5, the half-width is 0.75, and side_ratio 0 puts x at
            // center.x - 0.75.
            float x = center.x +
                (
                    Mathf.Lerp(spawn_area_.width / 2f, upper_bounds_width_ratio_ * spawn_area_.width / 2f, y_ratio)
                    * (2 * side_ratio - 1)
                );

            GameObject instance = effect_.AcquireInstance(pool_only_: false);
            instance.transform.position = new Vector2(x, y);
            instance.GetComponent<SpriteRenderer>().color = pColor;
            // Assigning parent keeps the world position just set, and the flame then follows the
            // enemy.
            instance.transform.parent = transform;

        }
        /// <summary>
        /// Draws the two slanted side edges of the spawn trapezoid, names aside. One runs from the
        /// bottom-left full-width corner to the top-left narrowed corner, the other from
        /// bottom-right to top-right.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            Vector2 top_letf = new Vector2(transform.position.x - spawn_area_.width / 2, transform.position.y + 0);
            Vector2 top_right = new Vector2(transform.position.x - spawn_area_.width * upper_bounds_width_ratio_ / 2, transform.position.y + spawn_area_.height);

            Vector2 bottom_right = new Vector2(transform.position.x + spawn_area_.width / 2, transform.position.y + 0);
            Vector2 bottom_left = new Vector2(transform.position.x + spawn_area_.width * upper_bounds_width_ratio_ / 2, transform.position.y + spawn_area_.height);

            Gizmos.DrawLine(top_letf, top_right);
            Gizmos.DrawLine(bottom_right, bottom_left);
        }
    }
}
