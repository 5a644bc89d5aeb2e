// Stand-in for Unity's UnityEngine.ParticleSystem: it holds its values; no particles.
namespace UnityEngine
{
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;

		// The particles' own renderer, beside any other renderer of the object.
		public new Renderer renderer {
			get { return GetComponent<ParticleSystemRenderer>(); }
		}
	}

	// Holds the particles' sorting values; nothing is drawn.
	public class ParticleSystemRenderer : Renderer
	{
	}
}
