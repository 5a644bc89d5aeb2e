using UnityEngine;
using BehaviorDesigner.Runtime;


/// <summary>
/// Per-character hub for ground and wall checks, facing, animator parameters and ticking of the
/// character's behavior tree.
/// </summary>
public class CharacterAPI : MonoBehaviour
{

    #region General Fields
    /// <summary>
    /// Declares whether or not the character is facing right
    /// </summary>
    public bool facingRight = true;


    /// <summary>
    /// World position captured once in Awake, before any movement.
    /// </summary>
    public Vector3 origin;
    
    #endregion

    #region SonicMotor Fields

    #region Ground Check
    /// <summary>
    /// The radius of the ground check position
    /// </summary>
    [HideInInspector]
    public float groundedRadius = .2f;

    public bool wall;

    /// <summary>
    /// The position for the ground check collision
    /// </summary>
    [HideInInspector]
    public Transform groundCheck;

    private Transform wallCheck;
    
    #endregion


    /// <summary>
    /// Is the character grounded?
    /// </summary>
    [HideInInspector]
    public bool grounded;

    /// <summary>
    /// Declares the layer the ground is on
    /// </summary>
    public LayerMask whatIsGround;

    /// <summary>
    /// Declares what the character can see through
    /// </summary>
    /// 
	public LayerMask whatIsVisible;    
    
    private Behavior behavior;

    #endregion


    [HideInInspector]
    public Animator anim;

    private TriggerHitBox hitBox;

    //Rotate stuffs
    private float correctRotation;
    private bool stopRotation;
    [SerializeField]
    private Transform rotateTarget;


    
    void Awake()
    {
        //Setup position
        origin = transform.position;

        //setup grounding
        groundCheck = transform.Find("GroundCheck");
        wallCheck = transform.Find("WallCheck");

        //setup animator
        anim = GetComponent<Animator>();

        behavior = GetComponent<Behavior>();

        // Includes inactive children; only the first hit box found is kept, and it stays null if
        // there is none.
        TriggerHitBox[] foundHitBox = gameObject.GetComponentsInChildren<TriggerHitBox>(true);

        if(foundHitBox.Length > 0)
        {
            hitBox = foundHitBox[0];
        }
    }

    void FixedUpdate()
    {
        //Ground check
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
        // The wall check is optional; without a WallCheck child, wall keeps its last value.
        if(wallCheck)
        {
            wall = Physics2D.OverlapCircle(wallCheck.position, groundedRadius, whatIsGround, -1);
        }



        //Animation
        anim.SetBool("grounded", grounded);
        // speedH is unsigned so the animator does not depend on facing; speedV keeps its sign to
        // tell rising from falling.
        anim.SetFloat("speedH", Mathf.Abs(rigidbody2D.velocity.x));
        anim.SetFloat("speedV", rigidbody2D.velocity.y);
    }

    private void Update()
    {
        // The behavior tree is ticked by hand once per frame from here.
        BehaviorManager.instance.Tick(behavior);
    }

    /// <summary>
    /// Toggles facing by mirroring the x scale, so any existing scale magnitude is kept; returns 1
    /// for right, -1 for left.
    /// </summary>
    public int SetFlip()
    {
        facingRight = !facingRight;

        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;

        return Direction();

    }

    /// <summary>
    /// Sets the flip based on the input boolean
    /// </summary>
    /// <param name="facingRight">facing direction parameters</param>
    /// <returns>Returns whether the character is facing right</returns>
    public bool SetFlip(bool facingRight)
    {
        this.facingRight = facingRight;
        Vector3 scale = transform.localScale;
        // Unlike the toggle, this overwrites x scale with exactly 1 or -1, dropping any other
        // magnitude.
        if(facingRight)
        {
            scale.x = 1f;
        }
        else
        {
            scale.x = -1f;
        }
        
        transform.localScale = scale;

        return facingRight;
    }


    /// <summary>
    /// Returns the direction as a integer
    /// </summary>
    /// <returns>1 is right, -1 is left</returns>
    public int Direction()
    {
        return facingRight ? 1 : -1;
    }

    /// <summary>
    /// Needs a TriggerHitBox child; hitBox is null otherwise.
    /// </summary>
    public void ResetAttack()
    {
        hitBox.Clear();
    }


    #region Background stuffs
    private void LateUpdate()
    {
        if(rotateTarget == null) { return; }
        // A pending ForceRotation captures the current z angle once; from then on that angle is
        // reapplied every frame in LateUpdate, after animation has posed the transform.
        if (stopRotation)
        {
            correctRotation = rotateTarget.eulerAngles.z;
            stopRotation = false;
        }

        {
            rotateTarget.localRotation = Quaternion.Euler(0, 0, correctRotation);
        }
    }

    /// <summary>
    /// Forces the NPC to stop rotating
    /// </summary>
    public void ForceRotation()
    {
        stopRotation = true;
    }


    /// <summary>
    /// force.x is given in facing space: with force (3, 2) while facing left, velocity becomes (-3,
    /// 2).
    /// </summary>
    public void LocalVelocity(Vector2 force)
    {
        int direction = facingRight ? 1 : -1;
        force.x *= direction;
        rigidbody2D.velocity = force;
    }

    public void PlayAudio(string soundGroupName)
    {
        MasterAudio.PlaySound3DAndForget(soundGroupName, transform);
    }
    #endregion
}
