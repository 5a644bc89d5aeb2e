/*
 * Lists the door kinds: magic, vault and destructible.
 */
using UnityEngine;

namespace Companion {
	public enum DoorType { Magic, Vault, Destructible }
}
