// Stand-in for Unity's UnityEngine.ParticleSystem: it holds its values; no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}
}
