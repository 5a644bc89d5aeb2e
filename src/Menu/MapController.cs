/*
 * Builds the map screen once, in Awake. It lays out one tile prefab per discovered grid cell of
 * the current map and sets each tile's markers and exits. It then sizes the output rect to the
 * grid plus padding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class MapController : MonoBehaviour {
		private MapApi mapApi;
		[SerializeField] private RectTransform mapOutputTarget;
		[SerializeField] private GameObject mapTilePrefab;
		public GameObject confirmFastTravel;
		[Tooltip("How much spacing between each tile's center")]
		[SerializeField] private Vector2 tileSpacing;
		[Tooltip("Padding applied around the entire map for scroll purposes")]
		[SerializeField] private float mapPadding;
		[Tooltip("Force the entire map to show despite discovered tiles")]
		[SerializeField] private bool forceShowMap;

		private void Awake() {
			mapApi = GameObjectExt.FindClone("_Shared/Map").GetComponent<MapApi>();
			ShowCurrentMap();
		}

		private void ShowCurrentMap() {
			Map map = mapApi.GetCurrentMap();
			string scene = mapApi.currentScene;
			// Indexed [row, column]; null cells get no tile.
			MapTile[,] tiles = mapApi.GetMapTilesAsArray(map);

			float totalWidth = tileSpacing.x * map.layoutWidth;
			float totalHeight = tileSpacing.y * map.layoutHeight;

			for (int y = 0, mapLen = map.layoutHeight; y < mapLen; y++) {
				for (int x = 0, rowLen = map.layoutWidth; x < rowLen; x++) {
					if (tiles[y, x] == null) continue;
					if (!forceShowMap && !mapApi.IsDiscovered(tiles[y, x].scene)) continue;
					
					GameObject tileInst = (GameObject)Instantiate(mapTilePrefab);
					MapTileController tc = tileInst.GetComponent<MapTileController>();
					tileInst.transform.SetParent(mapOutputTarget);
					Vector3 pos = tileInst.transform.position;
					pos.x = (x * tileSpacing.x) + mapPadding;
					// Row 0 sits at the top. With layoutHeight 3, spacing 100 and padding 20,
					// totalHeight is 300, so row 0 lands at -20 and row 2 at -220.
					pos.y = ((map.layoutHeight - y) * tileSpacing.y) - totalHeight - mapPadding;
					tileInst.transform.localPosition = pos;
					// Reset because SetParent keeps world scale by default.
					tileInst.transform.localScale = Vector3.one;
					
					tc.Player = tiles[y, x].scene == scene;
					tc.Respawn = tiles[y, x].respawn;
					// Tiles with collectibles show as plundered once all are collected, and as
					// loot otherwise.
					if (tiles[y, x].collectibleCount > 0) {
						if (mapApi.IsAllCollected(tiles[y, x].scene))
							tc.Plundered = true;
						else
							tc.Loot = true;
					}
					tc.North = tiles[y, x].direction["north"].on;
					tc.West = tiles[y, x].direction["west"].on;
					tc.East = tiles[y, x].direction["east"].on;
					tc.South = tiles[y, x].direction["south"].on;
					tc.Visited = mapApi.IsVisited(tiles[y, x].scene);
				}
			}
			
			// Padding goes on both sides, e.g. 4 columns at spacing 100 with padding 20 give width
			// 440.
			totalWidth += mapPadding * 2;
			totalHeight += mapPadding * 2;
			mapOutputTarget.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, totalWidth);
			mapOutputTarget.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, totalHeight);
		}
	}
}
