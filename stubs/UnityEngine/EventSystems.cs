// Stand-in for the Unity engine's UnityEngine.EventSystems: UIBehaviour, the pointer event data and the pointer
// handler interfaces. There is no EventSystem: the host calls the handlers.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class PointerEventData
	{
		public enum InputButton { Left = 0, Right = 1 }

		public Vector2 pressPosition { get; set; }
		public InputButton button { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { }
}
