using System.Collections.Generic;
using UnityEngine;

namespace Menu {
	public class WindowManager : MonoBehaviour {

		private List<Animator> menuItems = new List<Animator>();
		// hash table used to lookup menu items and load the correct animation
		private Dictionary<string,int> menuItemIndex = new Dictionary<string,int>();

		private Animator activeMenu;
		private int menuCurrent;
		[SerializeField, Tooltip("These items will be highlighted based upon the current menu name")]
		private Transform navItems;

		// automatically popuplate collection of menu items
		private void Awake() {
			// The first Animator in the hierarchy, this object's own included, starts as the
			// active menu.
			activeMenu = GetComponentsInChildren<Animator>()[0];
			activeMenu.GetComponent<Animator>().Play("Idle");

			foreach (Transform t in transform) {
				// Child order sets the Next/Prev cycle. Each child needs an Animator and a unique
				// name, since a later duplicate overwrites the index entry.
				menuItems.Add( t.GetComponent<Animator>() );
			}
			for (int i=0, j=menuItems.Count; i < j; i++) {
				menuItemIndex[menuItems[i].name] = i;
			}
		}

		public void SetMenu(Animator menu) {
			// prevent infinity scroll of the same thing
			if (activeMenu == menu) {
				return;
			}

			// why not? This is actually better than you think :D
			menu.transform.SetParent(transform);
			menu.gameObject.SetActive(true);

			// set the states of the menu
			activeMenu.SetBool("open", false);
			menu.SetBool("open", true);
			activeMenu = menu;

			// enable a highlight of the button
			navItems.Find(menu.name).SendMessage("SetMenu");
			menu.gameObject.SendMessage("ForceFocus");

			// The menu must have been a direct child during Awake, or the lookup throws.
			menuCurrent = menuItemIndex[menu.name];
		}

		public void NextMenu() {
			// Wraps around: with 3 menus, Next from 2 goes to 0.
			menuCurrent++;
			if (menuCurrent >= menuItems.Count) {
				menuCurrent = 0;
			}
			SetMenu(menuItems[menuCurrent]);
		}
		public void PrevMenu() {
			menuCurrent--;
			if (menuCurrent < 0) {
				menuCurrent = (menuItems.Count - 1);
			}
			SetMenu(menuItems[menuCurrent]);
		}
	}
}
