/*
 * A doorway that needs the Interact button. When the player's BoxCollider2D enters, it shows the
 * child InteractKey icon and starts watching input, and leaving hides the icon again. In Update, a
 * press while inside calls LoadScene(true), which sets the map's isDoorway flag.
 */
using UnityEngine;

public class DoorwayVertical : Doorway
{

	InteractKey icon;
	
	bool monitorInput;

	Rewired.Player p;

    void Awake()
    {
		p = Rewired.ReInput.players.GetPlayer(0);

		icon = GetComponentInChildren<InteractKey>();
    }

	void OnTriggerEnter2D(Collider2D other)
	{
        if (directionType == DoorwayType.exit) return;

		if(other.tag != "Player" || other.GetType() != typeof(BoxCollider2D)) return;

		if(icon != null) icon.OnShow();

		monitorInput = true;
	}

	void OnTriggerExit2D(Collider2D other)
	{
        if (directionType == DoorwayType.exit) return;

        if (other.tag != "Player" || other.GetType() != typeof(BoxCollider2D)) return;

		if (icon != null) icon.OnHide();

		monitorInput = false;
	}

	void Update()
	{
		if(!monitorInput || !p.GetButtonDown("Interact")) return;

		// Without an InteractKey child the press is ignored, so this doorway never loads.
		if(icon == null) return;

		LoadScene(true);
	}
}
