/*
 * Builds a hanging chain of hinge-jointed links between an anchor and a movable target. Build
 * counts how many links fill the vertical gap and moves targetPoint to where that many overlapping
 * links end. It then replaces any earlier Links child with copies of the chainLink template and
 * joins each joint to the next body down, ending at the target. GetAnchor and GetConnectedAnchor
 * give the bottom and top joint points of a body, each pulled in by half the overlap.
 */
using UnityEngine;

public class ChainManager : MonoBehaviour
{
	[SerializeField]
	[Tooltip("Object that anchors the chain to the scene")]
	HingeJoint2D anchor;

	[Tooltip("Point on the anchor that connects to the first chain link")]
	[SerializeField] Transform anchorPoint;

	[SerializeField]
	[Tooltip("Chain link prefab. Hinge joints will automatically be linked together. Note that this chain link will be hidden and all chains links will be positioned relative to it.")]
	HingeJoint2D chainLink;

	[Tooltip("Overlap between each chain link")]
	[SerializeField] float chainLinkOverlap;

	[SerializeField]
	[Tooltip("Movable object the chain will connect to")]
	Rigidbody2D target;

	[Tooltip("Point where the chain connects to a movable object")]
	[SerializeField] Transform targetPoint;

	public void Build()
	{
		// The template is enabled so its collider bounds can be read and the copies start active;
		// it is hidden again at the end.
		chainLink.gameObject.SetActive(true);

		float l_linkHeight = chainLink.collider2D.bounds.size.y;
		float l_chainHeight = Mathf.Abs(anchorPoint.position.y - targetPoint.position.y);  // total height of the chain
		// Rounding up makes the links cover at least the full gap; a 5.0 gap with 1.2 tall links
		// needs 5 links.
		int l_linkCount = Mathf.CeilToInt(l_chainHeight / l_linkHeight);  // total amount in the chain
		float l_chainOffset = l_linkHeight / 2f - chainLinkOverlap / 2;

		// Recomputed from the count: 5 links of 1.2 with 0.2 overlap give 5.0, and targetPoint
		// moves that far below the anchor point.
		l_chainHeight = (l_linkCount * l_linkHeight) - (l_linkCount * chainLinkOverlap);  // subtract the overlap
		targetPoint.position = anchorPoint.position - new Vector3(0, l_chainHeight, 0);

		Debug.Log(string.Format("Link height {0}, chain height {1}, link count {2}", l_linkHeight.ToString(), l_chainHeight.ToString(), l_linkCount.ToString()));

		// Destroy the previous chain
		Transform l_prevChain = transform.Find("Links");
		if (l_prevChain != null) {
			// Removing the old Links object at once lets Build run again without old links staying
			// beside the new ones.
			DestroyImmediate(l_prevChain.gameObject);
		}

		GameObject l_chainGameObject = new GameObject();
		l_chainGameObject.transform.parent = transform;
		l_chainGameObject.transform.localPosition = Vector3.zero;
		l_chainGameObject.name = "Links";
		Transform l_chain = l_chainGameObject.transform;

		anchor.anchor = anchorPoint.localPosition;
		// Points at the first link's top, half a link height minus half the overlap above its
		// centre.
		anchor.connectedAnchor = new Vector2(0f, l_linkHeight / 2f - chainLinkOverlap / 2);

		// First end point
		HingeJoint2D l_prevLink = anchor;

		for (int i = 0; i < l_linkCount; i++) {
			HingeJoint2D l_link = (HingeJoint2D)Instantiate(chainLink);
			l_link.transform.parent = l_chain;

			Vector3 l_pos = chainLink.transform.localPosition;
			// Each copy sits one link height minus one overlap below the one before, measured from
			// the template's local position.
			l_pos.y -= l_linkHeight * i;
			l_pos.y += chainLinkOverlap * i;
			l_link.transform.localPosition = l_pos;

			l_prevLink.connectedBody = l_link.rigidbody2D;
			// Each joint joins its own bottom to the next body's top, both shortened by half the
			// overlap; the anchor keeps its point set from anchorPoint.
			if (l_prevLink != anchor) {
				l_prevLink.anchor = GetAnchor(l_prevLink.gameObject, chainLinkOverlap);
			}
			l_prevLink.connectedAnchor = GetConnectedAnchor(l_link.gameObject, chainLinkOverlap);

			l_prevLink = l_link;
		}

		// Second end point
		l_prevLink.connectedBody = target;
		l_prevLink.anchor = GetAnchor(l_prevLink.gameObject, chainLinkOverlap);
		l_prevLink.connectedAnchor = GetConnectedAnchor(target.gameObject, chainLinkOverlap);
		chainLink.gameObject.SetActive(false);
		
	}

	Vector2 GetConnectedAnchor(GameObject target, float overlap)
	{
		// With a 1.2 tall collider and 0.2 overlap this gives y 0.5 above the centre; GetAnchor
		// returns the matching -0.5.
		float l_linkHeight = target.collider2D.bounds.size.y / 2f - overlap / 2;
		return new Vector2(0, l_linkHeight);
	}

	Vector2 GetAnchor(GameObject self, float overlap)
	{
		float l_linkHeight = (self.collider2D.bounds.size.y / 2f - overlap / 2) * -1;
		return new Vector2(0f, l_linkHeight);
	}
}
