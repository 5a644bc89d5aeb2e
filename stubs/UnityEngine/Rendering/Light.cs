// Stand-in for Unity's UnityEngine.Light: it holds its values; nothing is lit.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}
}
