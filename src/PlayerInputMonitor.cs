using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Rewired;

/// <summary>
/// Turns Rewired player 0 input into shared variables on the behaviour tree, which it ticks
/// manually every physics step.
/// </summary>
public class PlayerInputMonitor : MonoBehaviour
{
    //behavior tree to add in action requests
	private Behavior behavior;
    
    //rewired input players
    private Player p;
    
    //dictionary to store shared vars
    Dictionary<string, SharedBool> behaviorBools;
    Dictionary<string, SharedFloat> behaviorFloats;
    
    //new vars
    [HideInInspector]
    public float hSpeed;
    [HideInInspector]
    public float vSpeed;
    [HideInInspector]
    public bool attack;
    [HideInInspector]
    public bool attackAlt;
    [HideInInspector]
    public bool jump;
    bool jumpRelease;
    
    //our override to avoid input
    [Tooltip("Used to spit out artifical no input defaults during menus, cutscenes, ect.")]
    public bool disableInput;
	
    bool ready;
	
    //A/D key forward check, to make forward walking faster
    public bool forwardPress;
    float forwardPressCountdown;
    [SerializeField]
    float forwardPressDelay = 0.3f;   //amount of time before we can press forward again
    [SerializeField]
    float forwardPressThreshold = 0.3f;   //amount that counts as "forward" input on top of hSpeed
    bool forwardPressEnabled;   //whether we are enabled and able to run
    
	void Awake()
	{
        behaviorBools = new Dictionary<string, SharedBool>();
        behaviorFloats = new Dictionary<string, SharedFloat>();
		behavior = GetComponent<Behavior>();
        p = ReInput.players.GetPlayer(0);
	}
    
    //finish setting up the behavior tree
    private void BTReady()
    {
        // Guards repeat calls, since Dictionary.Add throws on a key that is already present.
        if (ready) return;
        
        //call to the behavior tree to get some on-demand vars
        //these are for player specific input IN ADDITION to default cached ones
        behaviorBools.Add("attack", behavior.GetVariable("attack") as SharedBool);
        behaviorBools.Add("attackAlt", behavior.GetVariable("attackAlt") as SharedBool);
        behaviorBools.Add("jump", behavior.GetVariable("jump") as SharedBool);
        behaviorBools.Add("crouch", behavior.GetVariable("crouch") as SharedBool);
        behaviorBools.Add("jumpRelease", behavior.GetVariable("jumpRelease") as SharedBool);
        
        //float vars
        behaviorFloats.Add("hSpeed", behavior.GetVariable("hSpeed") as SharedFloat);
        behaviorFloats.Add("vSpeed", behavior.GetVariable("vSpeed") as SharedFloat);
        
        ready = true;
    }
    
    void Update()
    {
        // Until BTReady has run, no input is captured and no tree variables are written, though
        // FixedUpdate still ticks the tree.
        if (!ready) return;
        
        // Button edges are caught every frame and latched until the next physics step, so presses
        // between fixed steps still reach the tree.
        if (p.GetButtonDown("Jump")) {
            jump = true;
        }
        
        if (p.GetButtonUp("Jump")) {
            jumpRelease = true;
        }
        
        if (p.GetButtonDown("Attack")) {
            attack = true;
        }
        
        if (p.GetButtonDown("Special")) {
            attackAlt = true;
        }
    }
	
	void FixedUpdate ()
	{
        //default move speeds
        if (ready && !disableInput) {
            hSpeed = p.GetAxis("Horizontal");
            vSpeed = p.GetAxis("Vertical");
            // Crouch when the stick is at least 75% down or the Down button is held.
            bool crouch = vSpeed <= -0.75f || p.GetButton("Down") ? true : false;
            behaviorBools["attack"].Value = attack;
            behaviorBools["jump"].Value = jump;
            behaviorBools["jumpRelease"].Value = jumpRelease;
            behaviorBools["attackAlt"].Value = attackAlt;
            behaviorBools["crouch"].Value = crouch;
            behaviorFloats["hSpeed"].Value = hSpeed;
            behaviorFloats["vSpeed"].Value = vSpeed;
            
            // Runs only while input is enabled, so the forward-press countdown pauses while input
            // is disabled.
            UpdateForwardPress();
        }
        else if (ready && disableInput) {
            hSpeed = 0;
            vSpeed = 0;
            behaviorBools["attack"].Value = false;
            behaviorBools["jump"].Value = false;
            behaviorBools["jumpRelease"].Value = false;
            behaviorBools["attackAlt"].Value = false;
            behaviorBools["crouch"].Value = false;
            behaviorFloats["hSpeed"].Value = hSpeed;
            behaviorFloats["vSpeed"].Value = vSpeed;
        }
        
		BehaviorManager.instance.Tick(behavior);
        // Latched presses are cleared after the tick, so each press reaches the tree exactly once.
        jump = false;
        jumpRelease = false;
        attack = false;
        attackAlt = false;
	}
    
    //update our input
    private void UpdateForwardPress()
    {
        // Called from FixedUpdate, where Unity's Time.deltaTime returns the fixed step.
        forwardPressCountdown -= Time.deltaTime;
        
        //re-enable forward press once input drops back under the threshold
        if (Mathf.Abs(hSpeed) <= forwardPressThreshold) {
            forwardPressEnabled = true;
        }
        
        // Example with both values at 0.3: pushing past 0.3 sets forwardPress for about 0.3 s. It
        // only re-arms after the stick returns to 0.3 or below.
        if (Mathf.Abs(hSpeed) > forwardPressThreshold && !forwardPress && forwardPressEnabled) {
            forwardPress = true;
            forwardPressEnabled = false;
            forwardPressCountdown = forwardPressDelay;
        }
        
        //auto reset for a more dynamic walking feel
        if (forwardPress && forwardPressCountdown < 0) {
            forwardPress = false;
        }
    }
    
    
}
