/*
 * Sets up an endlessly repeating background from exactly one child sprite: Awake records grid cell
 * (0, 0), attaches TilerChild to that child and copies the repeat, offset and reverse settings
 * onto it. Tiles then share this object as a registry through AddTile and IsTile, keyed by strings
 * such as "x1y0", so each cell is spawned once.
 */
using UnityEngine;
using System.Collections;

public class Tiler : MonoBehaviour {
	public bool repeatX = true;
	public bool repeatY;
	
	[Tooltip("Render each connected tile in reverse on the corresponding axis")]
	public bool reverseScaleX;
	public bool reverseScaleY;
	
	[Tooltip("How far in advance to render a new background piece")]
	public int offsetX = 2;
	public int offsetY = 2;
	
	private GameObject originTile;
	private Hashtable tileCollection = new Hashtable();

	void Awake () {
		// Any other child count logs an error and stops, so no TilerChild is set up.
		if (transform.childCount != 1) {
			Debug.LogError("Repeating backgrounds must have one child element");
			return;
		}
		
		AddTile(0, 0);
		foreach (Transform child in transform) {
			originTile = child.gameObject;
			originTile.AddComponent("TilerChild");
		}
		
		TilerChild api = originTile.GetComponent<TilerChild>();
		api.tileApi = this;
		api.repeatX = repeatX;
		api.repeatY = repeatY;
		api.offsetX = offsetX;
		api.offsetY = offsetY;
		api.reverseScaleX = reverseScaleX;
		api.reverseScaleY = reverseScaleY;
	}
	
	public void AddTile(int x, int y) {
		// Hashtable.Add throws on a duplicate key, so callers check IsTile first.
		tileCollection.Add("x" + x + "y" + y, true);
	}
	
	public bool IsTile(int x, int y) {
		return tileCollection.ContainsKey("x" + x.ToString() + "y" + y.ToString());
	}
}
