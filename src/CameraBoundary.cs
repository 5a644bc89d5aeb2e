/*
 * At start, turns this object's BoxCollider2D into world-space edges and gives them to the main
 * camera's follow script as clamp limits. It then places the level light at the top centre of the
 * box.
 */
using Lighting;
using UnityEngine;

public class CameraBoundary : MonoBehaviour
{
	void Start()
	{
		Camera2DFollow cam = Camera.main.GetComponent<Camera2DFollow>();
		BoxCollider2D boundary = GetComponent<BoxCollider2D>();
		LightController controller = GameObjectExt.FindClone("_Shared/LevelLighting").GetComponent<LightController>();

		Vector3 lightPos = new Vector3(transform.position.x + boundary.center.x, transform.position.y + boundary.center.y, 0f);

		if (cam != null) {
			
			cam.minXY.x = transform.position.x + boundary.center.x - boundary.size.x / 2;
			cam.maxXY.x = transform.position.x + boundary.center.x + boundary.size.x / 2;
			cam.minXY.y = transform.position.y + boundary.center.y - boundary.size.y / 2;
			cam.maxXY.y = transform.position.y + boundary.center.y + boundary.size.y / 2;
		}

		controller.SetPos(lightPos + new Vector3(0, boundary.size.y / 2f, 0));
	}
}
