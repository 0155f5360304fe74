using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The drag from where the pointer went down, divided by radius and clamped to length 1; zero once
/// released.
/// </summary>
public class SimpleTouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

	public float radius = 100;

	private Vector2 origin;
	private Vector2 direction;

	public void OnPointerDown(PointerEventData data){
		origin = data.position;
		direction = Vector2.zero;
	}

	public void OnDrag(PointerEventData data){
		direction = Vector2.ClampMagnitude((data.position - origin) / radius, 1);
	}

	public void OnPointerUp(PointerEventData data){
		direction = Vector2.zero;
	}

	public Vector2 GetDirection(){
		return direction;
	}
}
