/*
 * Draws one map tile. Each setter stores its flag and shows or hides the matching child object or
 * graphic, so assigning a property is what updates the display. The loot and plundered graphics
 * are kept exclusive, unvisited tiles are faded, and clicking a visited tile opens the fast travel
 * confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class MapTileController : MonoBehaviour {
		[SerializeField] private GameObject graphicLoot;
		[SerializeField] private GameObject graphicPlundered;
		[SerializeField] private GameObject graphicPlayer;
		[SerializeField] private GameObject graphicRespawn;
		private bool north;
		private bool west;
		private bool east;
		private bool south;
		private bool loot;
		private bool plundered;
		private bool player;
		private bool respawn;
		private bool visited;

		public bool North {
			get { return north; }
			set {
				transform.Find("North").gameObject.SetActive(value);
				north = value;
			}
		}

		public bool West {
			get { return west; }
			set {
				transform.Find("West").gameObject.SetActive(value);
				west = value;
			}
		}

		public bool East {
			get { return east; }
			set {
				transform.Find("East").gameObject.SetActive(value);
				east = value;
			}
		}

		public bool South {
			get { return south; }
			set {
				transform.Find("South").gameObject.SetActive(value);
				south = value;
			}
		}

		public bool Loot {
			get { return loot; }
			set {
				graphicLoot.SetActive(value);
				// Turning loot on hides the plundered graphic, but the plundered flag itself is
				// left unchanged.
				if (value) graphicPlundered.SetActive(false);
				loot = value;
			}
		}

		public bool Plundered {
			get { return plundered; }
			set {
				if (value) graphicLoot.SetActive(false);
				graphicPlundered.SetActive(value);
				plundered = value;
			}
		}

		public bool Player {
			get { return player; }
			set {
				graphicPlayer.SetActive(value);
				player = value;
			}
		}

		public bool Respawn {
			get { return respawn; }
			set {
				graphicRespawn.SetActive(value);
				respawn = value;
			}
		}

		public bool Visited {
			get { return visited; }
			set {
				// Setting false sets every child Image's alpha to 0.2; setting true does not
				// restore it.
				if (!value) {
					 Image[] components = GetComponentsInChildren<Image>();
					 foreach (Image image in components) {
						 Color c = image.color;
						 c.a = 0.2f;
						 image.color = c;
					 }
				}
				visited = value;
			}
		}

		public void FastTravel() {
			if (!visited) return;
			// Relies on the tile sitting exactly four levels below the object that holds
			// MapController.
			Transform grid = transform.parent.parent.parent.parent;
			MapController map = grid.GetComponent<MapController>();
			map.confirmFastTravel.SetActive(true);
		}
	}
}
