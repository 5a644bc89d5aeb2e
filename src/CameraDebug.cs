/*
 * Shows a debug button that swaps the camera pan target between the objects named Player and
 * LedgePan; when the target is neither, the button does nothing.
 */
using UnityEngine;

public class CameraDebug : MonoBehaviour {
	Camera2DFollow cameraAPI;
	public GameObject targetA;
	public GameObject targetB;

	void Awake() {
		targetA = GameObject.Find("Player");
		targetB = GameObject.Find("LedgePan");
		cameraAPI = GetComponent<Camera2DFollow>();
	}

	void OnGUI() {
		if(GUI.Button(new Rect(10, 60, 80, 20), "Toggle Pan")) {
			if(cameraAPI.target == targetA.transform) {
				cameraAPI.SetTargetPan(targetB.transform);
			} else if(cameraAPI.target == targetB.transform) {
				cameraAPI.SetTargetPan(targetA.transform);
			}
		}
	}
}
