/*
 * Grows a repeating background by cloning this tile's GameObject beside itself when the camera
 * view, widened by offsetX or offsetY, nears this tile's edge. Each tile knows its grid cell
 * (xAxis, yAxis) and which neighbours it has; before cloning it asks the shared Tiler whether the
 * cell is taken, then registers it.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class TilerChild : MonoBehaviour {

	public bool repeatX;
	public bool repeatY;
	public int xAxis;
	public int yAxis;
	
	public bool reverseScaleX;
	public bool reverseScaleY;
	
	public Tiler tileApi;
	public int offsetX = 2;
	public int offsetY = 2;

	private bool hasARightBuddy = false;
	private bool hasALeftBuddy = false;
	private bool hasATopBuddy = false;
	private bool hasABottomBuddy = false;

	private float spriteWidth = 0f;
	private float spriteHeight = 0f;
	private Camera cam;

	void Start () {
		cam = Camera.main;
		SpriteRenderer sRenderer = GetComponent<SpriteRenderer>();
		spriteWidth = sRenderer.sprite.bounds.size.x;
		spriteHeight = sRenderer.sprite.bounds.size.y;
	}

	void Update() {
		if (repeatX && (!hasALeftBuddy || !hasARightBuddy)) {
			// Half the visible width in world units; the multiplication runs first, which keeps
			// the int screen sizes out of integer division. For example, size 5 at 1920x1080 gives
			// about 8.89.
			float distW = cam.orthographicSize * Screen.width / Screen.height;
			// Camera x where the view's right edge meets this tile's right edge; a tile at x 0
			// with width 20 and distW 8.89 gives 1.11, so with offsetX 2 a right neighbour is made
			// once the camera passes -0.89.
			float rightEdge = transform.position.x + (spriteWidth / 2) - distW;
			float leftEdge = transform.position.x - (spriteWidth / 2) + distW; 
			
			if (cam.transform.position.x >= rightEdge - offsetX && !hasARightBuddy) {
				if (!tileApi.IsTile(xAxis + 1, yAxis)) {
					MakeNewBuddyX(1);
					tileApi.AddTile(xAxis + 1, yAxis);
				}
				// Set even when the cell already existed, so this tile stops checking that side.
				hasARightBuddy = true;
			} else if (cam.transform.position.x <= leftEdge + offsetX && !hasALeftBuddy) {
				if (!tileApi.IsTile(xAxis - 1, yAxis)) {
					MakeNewBuddyX(-1);
					tileApi.AddTile(xAxis - 1, yAxis);
				}
				hasALeftBuddy = true;
			}
		} else if (repeatY) {
			if (!hasATopBuddy || !hasABottomBuddy) {
				float distH = cam.orthographicSize;
				float topEdge = transform.position.y + (spriteHeight / 2) - distH;
				float bottomEdge = transform.position.y - (spriteHeight / 2) + distH;
				
				if (cam.transform.position.y >= topEdge - offsetY && !hasATopBuddy) {
					if (!tileApi.IsTile(xAxis, yAxis + 1)) {
						MakeNewBuddyY(1);
						tileApi.AddTile(xAxis, yAxis + 1);
					}
					hasATopBuddy = true;
				} else if (cam.transform.position.y <= bottomEdge + offsetY && !hasABottomBuddy) {
					if (!tileApi.IsTile(xAxis, yAxis - 1)) {
						MakeNewBuddyY(-1);
						tileApi.AddTile(xAxis, yAxis - 1);
					}
					hasABottomBuddy = true;
				}
			}
		}
	}
		
	void MakeNewBuddyX (int rightOrLeft) {
		Vector3 newPosition = new Vector3(transform.position.x + (spriteWidth * rightOrLeft), transform.position.y, transform.position.z);
		// The clone carries this component's public field values, including xAxis, yAxis and
		// tileApi, which the lines below adjust.
		Transform buddy = Instantiate(transform, newPosition, transform.rotation) as Transform;
		
		if (reverseScaleX == true) {
			// Each clone flips relative to its source, so scales alternate 1, -1, 1 along a row.
			buddy.localScale = new Vector3(buddy.localScale.x * -1, buddy.localScale.y, buddy.localScale.z);
		}
		if (reverseScaleY == true) {
			buddy.localScale = new Vector3(buddy.localScale.x, buddy.localScale.y * -1, buddy.localScale.z);
		}
		buddy.parent = transform.parent;
		
		// The clone's side facing this tile is already filled, so it never clones back onto this
		// cell.
		if (rightOrLeft > 0) {
		    buddy.GetComponent<TilerChild>().hasALeftBuddy = true;
		} else {
		    buddy.GetComponent<TilerChild>().hasARightBuddy = true;
		}
		// Moves the copied index one cell; xAxis 0 becomes 1 for a right neighbour.
		buddy.GetComponent<TilerChild>().xAxis += rightOrLeft;
	}
	
	void MakeNewBuddyY (int topOrBottom) {
		Vector3 newPosition = new Vector3(transform.position.x, transform.position.y + (spriteHeight * topOrBottom), transform.position.z);
		Transform buddy = Instantiate(transform, newPosition, transform.rotation) as Transform;
			
		if (reverseScaleX == true) {
			buddy.localScale = new Vector3(buddy.localScale.x * -1, buddy.localScale.y, buddy.localScale.z);
		}
		if (reverseScaleY == true) {
			buddy.localScale = new Vector3(buddy.localScale.x, buddy.localScale.y * -1, buddy.localScale.z);
		}
		buddy.parent = transform.parent;
		
		if (topOrBottom > 0) {
		    buddy.GetComponent<TilerChild>().hasABottomBuddy = true;
		} else {
		    buddy.GetComponent<TilerChild>().hasATopBuddy = true;
		}
		buddy.GetComponent<TilerChild>().yAxis += topOrBottom;
	}
}
