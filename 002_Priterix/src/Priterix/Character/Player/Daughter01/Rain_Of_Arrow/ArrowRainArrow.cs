/*
 * A pooled arrow for the rain-of-arrows ability that falls straight down and then plays its impact
 * visual. Shoot places it at the start position and shows the falling visual. Update then lowers
 * it each frame until its y passes the target's y, and swaps the falling visual for the hit
 * visual. When the hit animation ends, RainOfArrowEventReciever calls
 * AnimationEvent_ExplosionDone, which hides the hit visual and returns the object to the pool.
 * m_transform is cached in OnCreatedInitialize, so that call must come before Shoot.
 */
using UnityEngine;

using Valrarel.Pool;
using Priterix.Effect;

namespace Priterix.Character.Player.Daughter01.Rain_Of_Arrow
{
    public class ArrowRainArrow : MonoBehaviour {
        private enum ArrowStates { disabled, falling, hitGround }
        Vector3 target_;
        Vector3 startTransform_;
        float speed_;

        Transform m_transform;

        [SerializeField] GameObject fallingArrow;
        [SerializeField] GameObject hitArrow;
        ArrowStates currentState_ = ArrowStates.disabled;

        public void OnCreatedInitialize(System.Object sender, System.Object parameter) {
            m_transform = gameObject.transform;
        }

        void Start () {
		    
	    }
	
	    void Update () {

            switch (currentState_) {
                case ArrowStates.disabled:
                    break;

                case ArrowStates.falling:

                    // Only y changes and x stays where Shoot put it, so the arrow lands straight
                    // below its start point; RainOfArrow gives the start and the target the same
                    // x.
                    m_transform.position += new Vector3(0.0f, -1.0f, 0.0f) * speed_ * Time.pPlayer.pDeltaTime;

                    // A strict less-than check, so the arrow ends up slightly below target_.y, by
                    // up to one frame's movement.
                    if (m_transform.position.y < target_.y) {
                        currentState_ = ArrowStates.hitGround;
                    }
                    break;

                // hitGround runs in exactly one frame, because it sets the state to disabled, so
                // the visual swap is not repeated.
                case ArrowStates.hitGround:
                    hitGround();
                break;
            }
	    }

        void hitGround() {
            fallingArrow.gameObject.SetActive(false);
            hitArrow.gameObject.SetActive(true);
            currentState_ = ArrowStates.disabled;

        }

        public void Shoot(Vector3 startPostion, Vector3 target, float speed) {
            currentState_ = ArrowStates.falling;

            m_transform.position = startPostion;
            speed_ = speed;
            target_ = target;
            startTransform_ = startPostion;

            fallingArrow.gameObject.SetActive(true);
            hitArrow.gameObject.SetActive(false);
        }

        public void AnimationEvent_ExplosionDone() {

            hitArrow.gameObject.SetActive(false);

            ObjectPool.sSingleton.ReleaseInstance(gameObject) ;

        }

    }
}
