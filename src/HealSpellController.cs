/*
 * Spawns a heal effect as a child of the current player, centered on it, then calls its Setup.
 */
using UnityEngine;

public class HealSpellController : MonoBehaviour {
	[SerializeField]
	private HealPlayer healPrefab;

	public void CastHeal() {
		HealPlayer instance = (HealPlayer)Instantiate(healPrefab);
		instance.transform.parent = PlayerAPI.current.transform;
		instance.transform.localPosition = Vector3.zero;
		instance.Setup(0.3f);
	}
}
