/*
 * Moves the object one step per call, either by a direct offset or by a speed-scaled step along x
 * or y, and writes the speed to animator floats. Horizontal steps take their direction from the
 * Flipper's facing, not from the target, and their speed from a curve of the distance to the
 * target. Stair moves then drop the stepped position onto the stairs layer. Step sizes use
 * Time.fixedDeltaTime, so each call moves one fixed step's worth.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    [SerializeField, Tooltip("Speed is applied based upon absolute distance to the player")]
    AnimationCurve speed = new AnimationCurve(new Keyframe(0, 6));
    private Flipper flipper;
    public Animator anim;
    [SerializeField]
    private LayerMask whatIsStairs;

    float ladderSpeed = 5;

    private void Awake()
    {
        flipper = GetComponent<Flipper>();
        if (anim != null)
            anim.GetFloat("hSpeed");
    }

    public void SimpleMove(Vector3 dir)
    {
        transform.position += dir;
    }

    public void FeetMove(Vector3 dir)
    {
        Debug.Log(dir.x);
        dir.y = 0;
        transform.position += dir;
    }

    public void LadderMove(Transform t)
    {
        LadderMove(t.position);
    }

    public void LadderMove(Vector3 target)
    {
        Vector3 pos = transform.position;
        float change = ladderSpeed * Time.fixedDeltaTime;
        // The step goes up if the target is higher and down otherwise, so at equal height it moves
        // down; the step is not clamped to the target.
        change = (target.y - transform.position.y) > 0 ? change : change * -1;
        pos.y += change;
        transform.position = pos;
        if (anim != null)
            anim.SetFloat("vSpeed", ladderSpeed);
    }

    private Vector3 GetSmoothPos(Vector3 target, float speed)
    {
        Vector3 pos = transform.position;
        float change = speed * Time.fixedDeltaTime;
        // The target is not used here; for example, speed 6 with a fixedDeltaTime of 0.02 moves
        // 0.12 to the left when facing left.
        if (!flipper.facingRight)
            change *= -1;
        pos.x += change;
        return pos;
    }

    public void SmoothMove(Transform t)
    {
        SmoothMove(t.position);
    }

    public void SmoothMove(Vector3 target)
    {
        float speed = this.speed.Evaluate(Vector3.Distance(target, transform.position));
        transform.position = GetSmoothPos(target, speed);
        if (anim != null)
            anim.SetFloat("hSpeed", speed);
    }

    public void SmoothMoveStairs(Transform t)
    {
        SmoothMoveStairs(t.position);
    }

    public void SmoothMoveStairs(Vector3 target)
    {
        float speed = this.speed.Evaluate(Vector3.Distance(target, transform.position));
        Vector3 pos = GetSmoothPos(target, speed);
        pos = SnapToStairs(pos);
        transform.position = pos;
        if (anim != null)
            anim.SetFloat("hSpeed", speed);
    }

    public Vector3 SnapToStairs(Vector3 pos)
    {
        // Casting from one unit above finds the stair surface even when pos sits slightly below
        // it.
        RaycastHit2D hit = Physics2D.Raycast(pos + Vector3.up, Vector2.up * -1, Mathf.Infinity, whatIsStairs);
        if (hit.collider == null)
        {
            Debug.LogError("Stair snap failed, this shouldn't be possible. Check for weird gaps around the stairs");
            return pos;
        }
        return hit.point;
    }

    public bool IsPassed(Vector3 origin, Vector3 target)
    {
        // The direction of travel is judged from origin to target along x only.
        if ((target - origin).x > 0)
            return transform.position.x <= target.x;
        return transform.position.x >= target.x;
    }
}
