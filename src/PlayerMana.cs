using UnityEngine;

/// <summary>
/// Draws a fixed bar at (10, 30), 200×16 pixels, filled to 80%.
/// </summary>
public class PlayerMana : MonoBehaviour {
	
	public GUIStyle progress_empty, progress_full;
	
	private Vector2 pos = new Vector2(10, 30);
	private Vector2 size = new Vector2(200, 16);
	private float barFill = .8f;
	private string barText = "Magic";
	
	void OnGUI () {
		// Begin our GUI Group
		GUI.BeginGroup (new Rect (pos.x, pos.y, size.x, size.y));
		// Background Bar (simple text box)
		GUI.Box (new Rect (0,0, size.x, size.y), barText, progress_empty);
		// Character magic bar
		GUI.Box (new Rect (0,0, size.x * barFill, size.y), barText, progress_full);
		// End our GUI Group
		GUI.EndGroup ();
	}
	
	void Update ()
	{
        
	}

}
