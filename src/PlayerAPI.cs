/*
 * Keeps one Player instance as the static current. Each physics step it probes for ground and
 * ceiling and feeds the results to the Animator. Facing is held in facingRight and mirrored by the
 * sign of localScale.x. Grab state lives in the Behavior's grabTarget variable, which Grab and
 * LetGo share. Kill disables control and starts a fade whose callback restores stats and respawns
 * the player.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class PlayerAPI : MonoBehaviour 
{
	public static PlayerAPI current;

	[SerializeField]
	LayerMask whatIsGround;
	[SerializeField]
	LayerMask whatIsCeiling;

	Transform groundCheck;
	Transform ceilingCheck;

	public bool grounded;
	public bool ceiling;

	public float maxSpeed = 8f;
	public float jumpForce = 800f;
	public float climbSpeed = 5f;
	public bool facingRight = true;
	public Transform grab;

	Animator anim;
	PlayerInputMonitor input;
	Behavior behavior;
	StatsPlayer stats;

	float groundedRadius = .2f;
    float correctRotation;
    bool stopRotation;

    [SerializeField]
	Transform rotateTarget;

	void Awake()
	{
		// When more than one object is tagged Player, this one is removed before current is
		// assigned, so current is left unchanged.
		if(GameObject.FindGameObjectsWithTag("Player").Length > 1)
		{
			DestroyImmediate(this.gameObject);
			return;
		}

		current = this;

		groundCheck = transform.Find("GroundCheck");
		ceilingCheck = transform.Find("CeilingCheck");
		anim = GetComponent<Animator>();
		input = GetComponent<PlayerInputMonitor>();
		behavior = GetComponent<Behavior>();
		stats = GetComponent<StatsPlayer>();
	}

	void FixedUpdate()
	{
		// The -0.1 minimum depth counts only ground colliders at z of -0.1 or more. The ceiling
		// probe uses the default depth range.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround, -0.1f);
		ceiling = Physics2D.OverlapCircle(ceilingCheck.position, groundedRadius, whatIsCeiling);
		
		anim.SetBool ("Ground", grounded);
		anim.SetFloat ("vSpeed", GetComponent<Rigidbody2D>().velocity.y);
		anim.SetFloat ("Speed", Mathf.Abs (input.hSpeed));

	}

	/// <summary>
	/// A move of zero leaves facing as it is. Only a sign opposite to the current facing causes a
	/// flip.
	/// </summary>
	public void UpdateFlip(float move)
	{
		if (move > 0 && !facingRight)
			Flip ();
		else if (move < 0 && facingRight)
			Flip ();
	}

	public void SetFlip()
	{
		facingRight = !facingRight;

		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Sets scale x to exactly 1 or -1, dropping any other magnitude, whereas Flip and the
	/// parameterless SetFlip negate it.
	/// </summary>
	public void SetFlip(bool facingRight)
	{
		this.facingRight = facingRight;

		Vector3 theScale = transform.localScale;
		if(facingRight)
		{
			theScale.x = 1;
		}
		else
		{
			theScale.x = -1;
		}
		transform.localScale = theScale;
	}

	public int Direction()
	{
		return facingRight ? 1 :-1;
	}
    
	/// <summary>
	/// After ForceRotation, the current world z angle is captured once. Every LateUpdate then pins
	/// rotateTarget's local z to that angle, and it is 0 before any capture.
	/// </summary>
	void LateUpdate()
	{
        if (stopRotation)
        {
            correctRotation = rotateTarget.eulerAngles.z;
            stopRotation = false;
        }
		rotateTarget.localRotation = Quaternion.Euler(0, 0, correctRotation);
    }

    public void ForceRotation()
    {
        stopRotation = true;
    }

    public void EnableInput()
	{
		var skipAttack = behavior.GetVariable("skipAttack") as SharedBool;
		skipAttack.Value = true;
	}

	/// <summary>
	/// Force x is given relative to facing: (3,2) while facing left becomes velocity (-3,2). This
	/// replaces the current velocity.
	/// </summary>
	public void LocalVelocity(Vector2 force)
	{

		int hDir = facingRight ? 1 : -1;

		force.x  = force.x * hDir;

		GetComponent<Rigidbody2D>().velocity = force;
	}

	void Flip()
	{
		facingRight = !facingRight;

		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Sends UNLOCK to the first PlayMakerFSM under the grabbed object, then clears grabTarget.
	/// </summary>
	public void LetGo()
	{
		var targetVar = behavior.GetVariable("grabTarget") as SharedTransform;
		
		if(targetVar.Value != null)
		{
			PlayMakerFSM fsm = targetVar.Value.GetComponentInChildren<PlayMakerFSM>();
			fsm.SendEvent("UNLOCK");
			
		}

		targetVar.Value = null;
	}

	public void Grab(GameObject target)
	{
		var targetVar = behavior.GetVariable("grabTarget") as SharedTransform;
		targetVar.Value = target.transform;
	}

	public void PlayAudio(string soundGroupName)
	{
		if (soundGroupName == "footsteps")
		{
			soundGroupName = WaterSplash.inWater ? "water_walk_01" : "footsteps";
		}

		MasterAudio.PlaySound3DAndForget(soundGroupName, transform);
	}

	public void Kill()
	{
		PlayerInputController.current.Toggle(false);
		
		Menu.HudController.current.Toggle(false);
		
		behavior.enabled = false;
		anim.Play("Death");
		// KillCallback is passed to the fade as its callback.
		CameraFade.current.FadeOutDelay(5f, new CameraFade.Callback(this.KillCallback));
	}
	
	public void KillCallback()
	{
		// Refills health and magic to their most after death, from however low the killing hit
		// left them.
		stats.ReceiveHealth(stats.currentStats.health - stats.health);
		stats.ReceiveMagic(stats.currentStats.magic - stats.magic);
		
		
		anim.Play("Idle");
		behavior.enabled = true;
		
		Music.MusicApi.current.Play("BATTLEFIELD");

		// The first death sends the player to CharBoat and sets the flag. Later deaths take gold
		// and respawn the player at RespawnMonitor's last scene and location.
		bool visitedNeverlight = PlayerPrefsExt.GetBool("VISITED_NEVERLIGHT", false);
		if(!visitedNeverlight)
		{
			SceneLoader.current.SetScene("CharBoat");
			PlayerPrefsExt.SetBool("VISITED_NEVERLIGHT", true);
		}
		else
		{
		
			InventoryItem currentGold = InventoryInterface.current.GetItem("GOLD");
			// Gold lost is the held quantity times deathCost, rounded: 150 gold with a deathCost
			// of 0.1 loses 15.
			InventoryInterface.current.RemoveItem("GOLD", Mathf.RoundToInt(currentGold.quantity * stats.currentStats.deathCost));
			
			SceneLoader.current.SetScene(RespawnMonitor.lastScene, RespawnMonitor.location);
			PlayerInputController.current.Toggle(true);
			Menu.HudController.current.Toggle(true);
		}
	}

	void OnEnable()
	{
		SetFlip(true);
	}
}
