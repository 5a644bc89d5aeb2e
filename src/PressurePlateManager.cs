/*
 * Counts non-trigger colliders on whitelisted layers resting on a trigger plate, sends ON and OFF
 * events to an optional PlayMaker FSM, and mirrors the pressed state into the Animator's "on"
 * bool. ON is sent on every qualifying entry, and OFF is sent only when the count drops back to
 * zero, so two bodies on the plate need both to leave before it releases.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class PressurePlateManager : MonoBehaviour
{
    [HideInInspector]
    public bool pressureApplied;
    
    private int pressureCount;
    
    /// <summary>
    /// Keys are layer names, not object names; only the presence of a key is checked, not its bool
    /// value.
    /// </summary>
    private Dictionary<string, bool> whitelist = new Dictionary<string, bool>
    {
        { "CharacterA", true },
        { "CharacterB", true }
    };
    
    [Tooltip("Sends 'PRESSURE_PLATE_ON' or 'PRESSURE_PLATE_OFF' messages")]
    [SerializeField]
    private PlayMakerFSM fsmTarget;
    
    private Animator anim;
    
    void Awake ()
    {
        this.anim = GetComponent<Animator>();
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger colliders are ignored so that sensor volumes do not press the plate.
        if (!other.isTrigger && IsValidPressure(other.gameObject)) {
            pressureApplied = true;
            pressureCount++;
            
            if (fsmTarget != null) {
                fsmTarget.SendEvent("PRESSURE_PLATE_ON");
            }
        }
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.isTrigger && IsValidPressure(other.gameObject)) {
            pressureCount--;
            
            // Releasing waits for the last qualifying body to leave, so one body stepping off
            // while another stays keeps the plate pressed.
            if (pressureCount == 0) {
                pressureApplied = false;
                
                if (fsmTarget != null) {
                    fsmTarget.SendEvent("PRESSURE_PLATE_OFF");
                }
            }
        }
    }
    
    //only allow pressure from certain layers
    private bool IsValidPressure(GameObject target)
    {
        return whitelist.ContainsKey(LayerMask.LayerToName(target.layer));
    }
    
    void FixedUpdate()
    {
        // Pushed every physics step, so the animation follows the latest trigger result.
        this.anim.SetBool("on", pressureApplied);
    }
}
