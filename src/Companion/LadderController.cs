/*
 * Moves a character onto or off a ladder along an arched path spread over several frames.
 * SetJumpOn and SetJumpOff choose a landing point and read hop height and duration from the
 * JumpController's curves, keyed by the vertical distance to that point. They then start the Jump
 * coroutine. The moving flag makes both methods refuse new requests until the coroutine finishes
 * or Stop clears it. On arrival the character is snapped to the destination and the optional
 * callback runs.
 */
using UnityEngine;
using System.Collections;

namespace Companion {
    [RequireComponent(typeof(JumpController))]
    public class LadderController : MonoBehaviour {
        [SerializeField]
        private float moveSpeed = 5.0f;
        [SerializeField]
        private Anim.State animJump, climb;

        private JumpController jump;
        private Animator anim;
        private bool moving;

        //----------Setup details during initialization---------//
        private void Awake() {
            jump = GetComponent<JumpController>();
            anim = jump.anim;
        }

        /// <summary>
        /// Cancels a jump midway: the character stays where it is and the callback is never
        /// invoked.
        /// </summary>
        public void Stop() {
            StopAllCoroutines();
            moving = false;
        }

        public bool SetJumpOn(Vector3 pos, LadderCallback callback) {
            if (moving) {
                return false;
            }

            // Centers x in its grid cell (3.2 becomes 3.5, -0.3 becomes -0.5) and flattens z onto
            // the 2D plane.
            pos.x = Mathf.Floor(pos.x) + 0.5f;
            pos.z = 0.0f;

            float vertDist = pos.y - transform.position.y;

            StartCoroutine(Jump(pos, jump.jumpHeight.Evaluate(vertDist), jump.jumpTime.Evaluate(vertDist), callback));

            return true;
        }

        public bool SetJumpOff(Vector3 pos, LadderCallback callback) {
            if (moving) {
                return false;
            }

            pos.z = 0.0f;
            // Casts straight down through the ground layers; the hit point becomes the landing
            // spot, and with no ground below the jump is refused.
            RaycastHit2D hit = Physics2D.Raycast(pos, (Vector2.up * -1), Mathf.Infinity, jump.whatIsGround);
            if (hit.collider != null) {
                float vertDist = hit.point.y - transform.position.y;
                StartCoroutine(Jump(hit.point, jump.jumpHeight.Evaluate(vertDist), jump.jumpTime.Evaluate(vertDist), callback));
                return true;
            } else {
                return false;
            }
        }

        private IEnumerator Jump(Vector3 dest, float hopHeight, float time, LadderCallback callback) {
            moving = true;

            if (anim != null) {
                anim.SetBool("falling", false);
            }
            animJump.Play(anim);

            // Store ladder top y as reference
            Vector3 startPos = transform.position;

            // Timer to track progress of lerp along the vector
            float timer = 0;

            // Lerp between vector path until destination is reached
            while (timer <= 1) {
                // sin(pi*t) lifts the straight lerp into an arc: zero at both ends and the full
                // hopHeight at t = 0.5.
                float height = Mathf.Sin(Mathf.PI * timer) * hopHeight;
                Vector3 prevPos = transform.position;
                transform.position = Vector3.Lerp(startPos, dest, timer) + Vector3.up * height;
                if (anim != null) {
                    // falling is true only on frames where the character moved downward.
                    anim.SetBool("falling", transform.position.y - prevPos.y < 0);
                }
                // time is seconds for the whole jump; with time 0.5 at 60 fps the timer gains
                // about 0.033 per frame, so the jump takes about 30 frames.
                timer += Time.deltaTime / time;
                yield return null;
            }

            // The last loop step can stop short of or overshoot t = 1, so the final position is
            // set exactly.
            transform.position = dest;
            moving = false;

            if (callback != null) {
                callback();
            }
        }
    }
}
