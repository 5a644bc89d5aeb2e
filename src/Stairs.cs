/*
 * Builds a stair's physics from two marker transforms. It sets the edge collider between them, the
 * slider joint angle, a trigger box at their midpoint turned along the slope, and a slider anchor
 * raised by sliderOffsetY. When the player's circle collider enters, the listed sliders are
 * detached, the player's body is attached to this joint and the joint is passed to the player's
 * stair monitor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stairs : MonoBehaviour {
	[Tooltip("Set stair start and end via object transforms to prevent inheritance from prefab overriding vector2 points")]
	public Transform startPoint, endPoint;

	[Tooltip("Offset the height of the slider so it looks like the player is walking on top of the stairs")] [SerializeField] private float sliderOffsetY;
	[SerializeField] private GameObject target;
	[SerializeField] private EdgeCollider2D edgeCollider;
	public SliderJoint2D sliderJoint;
	[Tooltip("Slider joint components to disconnect OnTriggerEnter2D")] [SerializeField] private List<SliderJoint2D> removeSliderJoints;
	public PlayerStairMonitor stairMonitor;
	List<Vector2> points = new List<Vector2>();

	void Awake() {
		// An object tagged Player with a PlayerStairMonitor must exist at Awake.
		stairMonitor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStairMonitor>();
		points.Add(startPoint.localPosition);
		points.Add(endPoint.localPosition);
		edgeCollider.points = points.ToArray();
		sliderJoint.angle = TransformExt.AngleInDeg(startPoint, endPoint); 

		//Reposition the stair trigger collider based on the stair start and end points
		Vector3 point = Vector3.Lerp(startPoint.position, endPoint.position, 0.5f);
		// width is half the start-to-end distance, so the box length of width * 2 spans the whole
		// stair. Example: start (0,0) and end (4,3) give midpoint (2,1.5), width 2.5 and a 5 by 1
		// box.
		float width = Vector3.Distance(point, startPoint.position);
		BoxCollider2D box2d = GetComponent<BoxCollider2D>();
		// The offset from target's world position is assigned as the local position.
		transform.localPosition = new Vector3(point.x - target.transform.position.x, point.y - target.transform.position.y);
		box2d.size = new Vector2(width * 2, 1);
		// The trigger takes the same angle as the slider, so the box lies along the slope.
		transform.eulerAngles = new Vector3(0, 0, sliderJoint.angle);

		//Offset the slider anchor so the player walks on top of the stairs
		point.y += sliderOffsetY;
		// The anchor uses the raised midpoint, measured from target's position in the same way as
		// the trigger.
		sliderJoint.anchor = new Vector2(point.x - target.transform.position.x, point.y - target.transform.position.y);
	}

	public void ConnectSlider(GameObject body = null) {
		sliderJoint.connectedBody = body.rigidbody2D;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player" && other.GetType() == typeof(CircleCollider2D)) {
			//Disconnect all sliders
			foreach (SliderJoint2D each in removeSliderJoints) {
				each.connectedBody = null;
			}

			ConnectSlider(other.gameObject);
			stairMonitor.SetStairs(sliderJoint);
		}
	}
}
