/*
 * Moves a 2D body sideways, either toward a point or back and forth around an origin, using
 * Flipper to set the facing. Each physics step it also passes the absolute horizontal and vertical
 * speed to the Animator. MoveToPoint and Wander only set the x velocity and keep the body's
 * current y velocity, so gravity and jumps still act.
 */
using UnityEngine;

namespace Enemy {
	[RequireComponent(typeof(Flipper))]
	[RequireComponent(typeof(Rigidbody2D))]
	public class PhysicsMoveController : MonoBehaviour {
		Flipper flip;
		[SerializeField] Animator anim;

		void Awake() {
			flip = GetComponent<Flipper>();
		}
		
		/// <summary>
		/// Returns true and stops the body once it is within distance on x. Callers poll it each
		/// frame until it returns true.
		/// </summary>
		public bool MoveToPoint(Vector3 point, float speed, float distance = .2f) {
			if (GetDistance(transform.position, point) < distance) {
				rigidbody2D.velocity = Vector2.zero;
				return true;
			}
			flip.FaceTarget(point);	
			
			rigidbody2D.velocity = new Vector2(speed * flip.GetHeading(), transform.rigidbody2D.velocity.y);

			return false;
		}

		public void Wander(Vector3 origin, float speed, float distance) {
			// Turns back only after going past distance from origin. Inside that range it keeps
			// its current heading.
			if (GetDistance(origin, transform.position) > distance) {
				flip.FaceTarget(origin);
			}
			
			rigidbody2D.velocity = new Vector2(speed * flip.GetHeading(), transform.rigidbody2D.velocity.y);
		}

		/// <summary>
		/// Compares x only. For example, (0,0) and (0,5) count as 0 apart, so a vertical gap never
		/// prevents arrival.
		/// </summary>
		float GetDistance(Vector3 v1, Vector3 v2) {
			return Mathf.Abs(v1.x - v2.x);
		}

		void FixedUpdate() {
			anim.SetFloat("hSpeed", Mathf.Abs(rigidbody2D.velocity.x));
			anim.SetFloat("vSpeed", Mathf.Abs(rigidbody2D.velocity.y));
		}
    
    }
}
