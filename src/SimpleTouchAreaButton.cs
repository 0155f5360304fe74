using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The fire area: CanFire is true while it is held.
/// </summary>
public class SimpleTouchAreaButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private bool touched;

	public void OnPointerDown(PointerEventData data){
		touched = true;
	}

	public void OnPointerUp(PointerEventData data){
		touched = false;
	}

	public bool CanFire(){
		return touched;
	}
}
