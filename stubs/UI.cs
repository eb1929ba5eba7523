// Stand-in for the Unity engine's UI and events, and the event system types UniRx names.
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public abstract class UnityEventBase { }

	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		/// <summary>
		/// This stub has no RemoveListener or RemoveAllListeners, which Unity's UnityEvent offers,
		/// so a listener once added stays.
		/// </summary>
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}

	[System.Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call) => calls += call;
		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text; }
	public class Image : Graphic { public Sprite sprite; }
	public class Outline : UIBehaviour { }
	public class ScrollRect : UIBehaviour { public float horizontalNormalizedPosition; }

	public class Button : UIBehaviour, IPointerClickHandler
	{
		public bool interactable = true;
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new();

		public void OnPointerClick(PointerEventData e)
		{
			// Any pointer button clicks here; Unity's Button ignores all but the left button and
			// also blocks clicks when a parent CanvasGroup is not interactable.
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class BaseEventData { }
	public class AxisEventData : BaseEventData { }
	public class PointerEventData : BaseEventData { }
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData e); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData e); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData e); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData e); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData e); }
	public interface IDragHandler { void OnDrag(PointerEventData e); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData e); }
	public interface IDropHandler { void OnDrop(PointerEventData e); }
	public interface IScrollHandler { void OnScroll(PointerEventData e); }
	public interface IInitializePotentialDragHandler { void OnInitializePotentialDrag(PointerEventData e); }
	public interface ISelectHandler { void OnSelect(BaseEventData e); }
	public interface IDeselectHandler { void OnDeselect(BaseEventData e); }
	public interface IUpdateSelectedHandler { void OnUpdateSelected(BaseEventData e); }
	public interface ISubmitHandler { void OnSubmit(BaseEventData e); }
	public interface ICancelHandler { void OnCancel(BaseEventData e); }
	public interface IMoveHandler { void OnMove(AxisEventData e); }
}

namespace UnityEngine.SceneManagement { public class SceneManager { } }
namespace UnityEngine.Serialization { public class FormerlySerializedAsAttribute : System.Attribute { } }
