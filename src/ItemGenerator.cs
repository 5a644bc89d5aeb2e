/*
 * Spawns copies of a prefab at a fixed point under a parent transform, keeping at most spawnLimit
 * alive. When the limit is reached, the oldest copy is destroyed first.
 */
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
    /// Spawn order: index 0 is always the oldest live item.
    /// </summary>
    private List<GameObject> activeItems = new List<GameObject>();

    public void SpawnItem() {
        // Once spawnLimit items exist, the oldest goes before the new one is added.
        if (activeItems.Count >= spawnLimit) {
            Destroy(activeItems[0].gameObject);
            activeItems.RemoveAt(0);
        }

        // The copy is moved to the spawn point and parented, but it keeps the prefab's rotation.
        GameObject newItem = Instantiate(item) as GameObject;
        newItem.transform.position = spawnLocation.position;
        newItem.transform.parent = itemParent;
        activeItems.Add(newItem);
    }
}
