/*
 * Moves the object along an arched hop onto the ground below a target point, taking the arc height
 * and the duration from curves keyed on the vertical distance. SetPos casts down from the target
 * and starts the Hop coroutine. Hop does nothing while another hop runs; otherwise it sets the
 * animator's 'falling' flag each frame, waits for the end animation, then clears hopping and calls
 * the callback. Stop cancels the coroutine and clears the flag.
 */
using System.Collections;
using UnityEngine;

public class JumpController : MonoBehaviour
{
    [SerializeField, Tooltip("Simulates jumps by clicking anywhere on the screen")]
    bool debugClick;
    public LayerMask whatIsGround;
    [HideInInspector] public bool hopping;
    [Tooltip("Animator component reference, should have a 'falling' bool")]
    public Animator anim;
    [SerializeField]
    Anim.State animJumpBegin;
    [SerializeField]
    Anim.StatePause animJumpEnd;

    [Tooltip("How high should the jump be appear to be based upon the vertical jump distance")]
    public AnimationCurve jumpHeight = new AnimationCurve(
        new Keyframe(-4.5f, 2), new Keyframe(0, 1.25f), new Keyframe(5, 2));
    [Tooltip("How long should the jump take based upon the vertical jump distance")]
    public AnimationCurve jumpTime = new AnimationCurve(
        new Keyframe(-10, 0.85f), new Keyframe(0, 0.55f), new Keyframe(10, 0.85f));

    private void Awake()
    {
        if (anim != null)
            anim.GetBool("falling");
    }

    private void Update()
    {
        if (debugClick && Input.GetMouseButtonDown(0))
        {
            SetPos(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
        hopping = false;
    }

    public bool SetPos(Vector3 pos, JumpCallback callback=null)
    {
        pos.z = 0;
        // Vector2.up*-1 casts straight down, so the landing point is the first ground under the
        // target; with no hit, no hop starts and false is returned.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.up*-1, Mathf.Infinity, whatIsGround);
        if (hit.collider != null)
        {
            // The distance is taken to the requested point, not to hit.point.
            float dist = pos.y - transform.position.y;
            StartCoroutine(Hop(hit.point, jumpHeight.Evaluate(dist), jumpTime.Evaluate(dist), callback));
            return true;
        }
        return false;
    }

    IEnumerator Hop(Vector3 dest, float hopHeight, float time, JumpCallback callback)
    {
        // A hop requested during another one ends here, even though SetPos already returned true.
        if (hopping)
            yield break;

        hopping = true;

        //animation data
        if (anim != null)
            anim.SetBool("falling", false);
        animJumpBegin.Play(anim);

        Vector3 startPos = transform.position;

        float timer = 0;
        while (timer <= 1)
        {
            // sin(PI*timer) is 0 at both ends and equals hopHeight at timer 0.5.
            float height = Mathf.Sin(Mathf.PI * timer) * hopHeight;
            Vector3 prevPos = transform.position;
            transform.position = Vector3.Lerp(startPos, dest, timer) + Vector3.up * height;

            if (anim != null)
                anim.SetBool("falling", (transform.position.y - prevPos.y) < 0);

            // timer reaches 1 after about time seconds; for example, a time of 0.55 gives a hop of
            // about 0.55 s.
            timer += Time.deltaTime / time;
            yield return null;
        }
        transform.position = dest;

        animJumpEnd.Play(anim);
        yield return null;
        //wait until the animation is complete
        while (!animJumpEnd.IsComplete(anim))
            yield return null;

        hopping = false;

        if (callback != null)
            callback();
    }
}
