/*
 * Pressing on this object toggles the name-entry canvas through ShowCanvas.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class OutInputNameCanvas : MonoBehaviour, IPointerDownHandler{
	public InputNameCanvas inputfield;
	
	
	public void OnPointerDown(PointerEventData data){
		
		
		inputfield.ShowCanvas();
	}
}
