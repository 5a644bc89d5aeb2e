// Stand-in for Unity's UnityEngine.EventSystems: the UI's base behaviour, the event system that
// keeps the selection, and the handler interfaces that the host calls for pointer events.
using System;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnRectTransformDimensionsChange()
		{
		}

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}

	// The first one enabled is current; selecting an object sends OnSelect to its handlers.
	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;
		[NonSerialized] GameObject m_Selected;

		public static EventSystem current {
			get { return s_Current; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (s_Current == null) {
				s_Current = this;
			}
		}

		protected override void OnDisable()
		{
			if (s_Current == this) {
				s_Current = null;
			}
			base.OnDisable();
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == m_Selected) {
				return;
			}
			m_Selected = selected;
			if (selected == null) {
				return;
			}
			BaseEventData data = new BaseEventData(this);
			foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>()) {
				Behaviour behaviour = handler as Behaviour;
				if (behaviour == null || behaviour.isActiveAndEnabled) {
					handler.OnSelect(data);
				}
			}
		}
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface ISelectHandler
	{
		void OnSelect(BaseEventData eventData);
	}
}
