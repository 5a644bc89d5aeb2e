/*
 * Walks the character horizontally toward a shared target transform at a set speed, facing the
 * direction of travel. It succeeds once within stopDistance, zeroing horizontal velocity. Vertical
 * velocity is kept throughout, so gravity and jumps still apply.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class MoveTowardsTarget : Action
{
    private CharacterAPI character;





    [Tooltip("Set the target by transform, used for moving targets, does not revert to self if left blank")]
    public SharedTransform target;


    [SerializeField]
    private SharedFloat speed = 2f;
    [SerializeField]
	private SharedFloat stopDistance = 3f;

    override public void OnAwake()
    {
        if(character == null)
        {
			character = transform.GetComponent<CharacterAPI>();
        }
    }
    override public TaskStatus OnUpdate()
    {
        Vector3 goal = GetPos();
		Vector3 dir   = goal - transform.position;

		// Distance is measured in 3D and includes the vertical offset, so a target directly above
		// but farther than stopDistance keeps the character moving.
		if (IsPassed(transform.position, goal, stopDistance.Value))
        {
            transform.rigidbody2D.velocity = new Vector2(0, transform.rigidbody2D.velocity.y);
            return TaskStatus.Success;
        }
		else
		{
			character.SetFlip(dir.x > 0);
			// SetFlip(bool) sets facing first, so Direction supplies the sign: a goal to the left
			// gives -1 and a velocity of -speed. A goal exactly level in x faces left.
			transform.rigidbody2D.velocity = new Vector2(speed.Value * character.Direction(), transform.rigidbody2D.velocity.y);
		}

		
		
		return TaskStatus.Running;
       
    }

    private Vector3 GetPos()
    {
        return target.Value.position;
    }

    private bool IsPassed(Vector3 origin, Vector3 goal, float offset = 0)
    {
        if(Vector3.Distance(origin, goal) < offset)
        {
            return true;
        }

        return false;
    }

    private bool isFacing()
    {
        int direction = character.Direction();
        Vector3 moveDirection = transform.position - GetPos();


        if ( moveDirection.x > 0.1f && direction == 1)
        {
            return false;
        }
        else if (moveDirection.x < -0.1f && direction == -1)
        {
            return false;
        }

        return true;

    
    }
}
