/*
 * A Particle2d that destroys itself on its first 2D collision.
 */
using UnityEngine;

namespace Particles {
	public class ParticleBlood : Particle2d {

		private void OnCollisionEnter2D(Collision2D other) {
			Destroy(gameObject);
		}
	}
}
