// Stand-in for Unity's UnityEngine.UI controls: a button (the game only requires it, for its
// highlights), a slider holding a value clamped to its range, an input field holding its text, a
// scrollbar holding its position.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Button : UIBehaviour
	{
	}

	[RequireComponent(typeof(RectTransform))]
	public class Slider : UIBehaviour
	{
		float m_MinValue;
		float m_MaxValue = 1f;
		float m_Value;

		public float minValue {
			get { return m_MinValue; }
			set { m_MinValue = value; Set(m_Value); }
		}

		public float maxValue {
			get { return m_MaxValue; }
			set { m_MaxValue = value; Set(m_Value); }
		}

		public float value {
			get { return m_Value; }
			set { Set(value); }
		}

		void Set(float input)
		{
			m_Value = Mathf.Clamp(input, m_MinValue, m_MaxValue);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class InputField : UIBehaviour
	{
		string m_Text = "";

		public string text {
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	// The game's ScrollbarManager sets the scroll position: 0 bottom, 1 top.
	[RequireComponent(typeof(RectTransform))]
	public class Scrollbar : UIBehaviour
	{
		float m_Value;

		public float value {
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}
}
