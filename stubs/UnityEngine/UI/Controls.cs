// Stand-in for Unity's UnityEngine.UI controls: a button whose click event runs when it is
// clicked, a slider holding a value clamped to its range, an input field holding its text,
// a scrollbar holding its position.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Button : UIBehaviour, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick {
			get { return m_OnClick; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive()) {
				m_OnClick.Invoke();
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Slider : UIBehaviour
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_MinValue;
		float m_MaxValue = 1f;
		float m_Value;
		SliderEvent m_OnValueChanged = new SliderEvent();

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

		public SliderEvent onValueChanged {
			get { return m_OnValueChanged; }
		}

		void Set(float input)
		{
			float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (clamped == m_Value) {
				return;
			}
			m_Value = clamped;
			m_OnValueChanged.Invoke(clamped);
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
