// Stand-in for Unity's UnityEngine.UI graphics: Text and Image hold what they would draw (text,
// sprite, colour); the raycaster is only switched on and off. Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;

		public Color color {
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public class Text : Graphic
	{
		string m_Text = "";

		public string text {
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Image : Graphic
	{
		Sprite m_Sprite;

		public Sprite sprite {
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}
