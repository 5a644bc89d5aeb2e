/*
 * Records which stair slider joint the player is on, lets the player leave it by detaching the
 * joint, and limits the player's vertical speed while on stairs.
 */
using UnityEngine;

public class PlayerStairMonitor : MonoBehaviour {
	public bool	onStairs;
	public SliderJoint2D sliderJoint;
	
	[SerializeField]
	private float maxStairSpeedY = 3f;
    
    /// <summary>
    /// A null joint means off stairs, and any other joint means on stairs.
    /// </summary>
    public void SetStairs(SliderJoint2D stairs)
	{
		this.sliderJoint = stairs;
		if(sliderJoint == null) {
			this.onStairs = false;
		} else {
			this.onStairs = true;
		}
	}
	
	public void DisableJump()
	{
		//remove reference to the body if we hop off (usually through jumping)
		if(onStairs) {
			// Clearing connectedBody frees the player from the stair joint before the reference is
			// dropped.
			sliderJoint.connectedBody = null;
			this.SetStairs(null);
		}
	}
	
	public void StairLimitVel()
	{
		if(onStairs) {
            var v = rigidbody2D.velocity;
            // With the default of 3, a vertical speed of -5 becomes -3; horizontal speed is left
            // unchanged.
            v.y = Mathf.Clamp(v.y, maxStairSpeedY * -1, maxStairSpeedY);
			rigidbody2D.velocity = v;
		}
	}
}
