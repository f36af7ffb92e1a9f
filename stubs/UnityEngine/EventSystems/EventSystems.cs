// Stand-in for the Unity engine's pointer events, which the host raises for the player's drags.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
	}

	public interface IDragHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}
