// Stand-in for Unity's UnityEngine.Camera and Screen: an orthographic camera looking down +z
// with no rotation; screen pixels map onto its view (origin at the bottom left).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The first enabled camera of an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in Scene.AllGameObjects(false)) {
					if (go.tag != "MainCamera") {
						continue;
					}
					foreach (Component c in go.components) {
						Camera camera = c as Camera;
						if (camera != null && !camera.destroyed && camera.enabled) {
							return camera;
						}
					}
				}
				return null;
			}
		}

		float HalfWidth {
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		// z of the screen point is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				eye.x + (position.x / Screen.width * 2f - 1f) * HalfWidth,
				eye.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
				eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				((position.x - eye.x) / HalfWidth + 1f) * 0.5f * Screen.width,
				((position.y - eye.y) / orthographicSize + 1f) * 0.5f * Screen.height,
				position.z - eye.z);
		}
	}

	public static class Screen
	{
		public static int width {
			get { return 1280; }
		}

		public static int height {
			get { return 720; }
		}
	}
}
