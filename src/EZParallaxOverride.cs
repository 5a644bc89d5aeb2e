/*
 * Sets up the parallax with the main camera and player once the scene loader reports it has
 * loaded; until then it registers itself so the loader can call Setup later.
 */
using UnityEngine;

public class EZParallaxOverride : MonoBehaviour {

	EZParallax ezp;

	void Start()
	{
		if(SceneLoader.current.loaded) {
			Setup ();
		} else {
			SceneLoader.current.sceneParallax = this;
		}
	}

	public void Setup()
	{
		ezp = GetComponent<EZParallax>();
		ezp.m_mainCamera = Camera.main.gameObject;
		ezp.m_playerObj = GameObject.FindGameObjectWithTag("Player");
		ezp.InitializeParallax();
	}
}
