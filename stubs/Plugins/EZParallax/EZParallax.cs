// Stand-in for EZParallax's EZParallax: a renderer with nothing to draw; it records that the
// parallax was set up and with which camera and player.
using UnityEngine;

public class EZParallax : MonoBehaviour
{
	public GameObject m_mainCamera;
	public GameObject m_playerObj;

	public bool initialized;

	public void InitializeParallax()
	{
		initialized = true;
	}
}
