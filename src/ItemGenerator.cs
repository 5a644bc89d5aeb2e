using UnityEngine;
using System.Collections.Generic;

public class ItemGenerator : MonoBehaviour {
    [Tooltip("Where the new item will be generated")]
    [SerializeField]
    private Transform spawnLocation;
    [Tooltip("Prefab used to create an item")]
    [SerializeField]
    private GameObject item;
    [Tooltip("Generated items will always be parented to this transform")]
    [SerializeField]
    private Transform itemParent;
    [SerializeField]
    [Tooltip("Maximum number of crates to spawn at one time")]
    private int spawnLimit = 3;

    /// <summary>
    /// Oldest first, so index 0 is always the next one removed.
    /// </summary>
    private List<GameObject> activeItems = new List<GameObject>();

    public void SpawnItem() {
        // Checks with > before adding, so up to spawnLimit + 1 items can exist at once. For
        // example, with a limit of 3, the fourth spawn still adds without removing anything.
        if (activeItems.Count > spawnLimit) {
            Destroy(activeItems[0].gameObject);
            activeItems.RemoveAt(0);
        }

        GameObject newItem = Instantiate(item) as GameObject;
        newItem.transform.position = spawnLocation.position;
        // Parented to spawnLocation, not to itemParent.
        newItem.transform.parent = spawnLocation;
        activeItems.Add(newItem);
    }
}
