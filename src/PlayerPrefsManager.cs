/*
 * Wipes all saved PlayerPrefs on Awake when the debug flag is set in the inspector.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Clear all preferences each time the game is run")]
    private bool debug;
	void Awake ()
	{
        if (debug) {
            PlayerPrefs.DeleteAll();
        }
	}
}
