using UnityEngine;

/// <summary>
/// Holds only empty Start and Update bodies.
/// </summary>
public class CompareParameterValue : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
