using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[RequireComponent(typeof(SpriteRenderer))]
public class ParticleSystemLayer : MonoBehaviour {

	/// <summary>
	/// Copied once on Awake; later sprite sorting changes are not mirrored.
	/// </summary>
	void Awake() {
		// force sorting layer and order to be the same as the sprite renderer
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		particleSystem.renderer.sortingLayerID = spriteRenderer.sortingLayerID;
		particleSystem.renderer.sortingOrder = spriteRenderer.sortingOrder;
	}

}
