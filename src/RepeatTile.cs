/*
 * Tiles the single child sprite into a grid on Awake, going right and down from the child's
 * position.
 */
using UnityEngine;

public class RepeatTile : MonoBehaviour
{
    //how many instances we need of the tile
    [SerializeField]
    int repeatX = 3;
    [SerializeField]
    int repeatY = 3;
    
	void Awake ()
	{
        // Exactly one child is required; with no child or several, it logs an error and makes no
        // copies.
        if (transform.childCount != 1) {
            Debug.LogError("Repeating backgrounds must have one child element");
            return;
        }
        
        var child = transform.GetChild(0);
        var spr = child.GetComponent<SpriteRenderer>();
        // Step sizes come from the sprite's own bounds, so copies sit edge to edge at the sprite's
        // native size.
        float width = spr.sprite.bounds.size.x;
        float height = spr.sprite.bounds.size.y;
        
        for (int i = 0; i < repeatY; i++) {
            for (int j = 0; j < repeatX; j++) {
                // Cell (0,0) is the original child, so a 3 by 3 grid creates 8 clones.
                if (j == 0 && i == 0) continue;
                
                var newPos = child.position;
                newPos.x += width * j;
                // Rows go downward, because y is reduced for each row.
                newPos.y -= height * i;
                Transform clone = Instantiate(child, newPos, child.rotation) as Transform;
                clone.parent = this.transform;
            }
        }
	}
}
