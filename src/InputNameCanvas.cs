/*
 * Name-entry panel. AceptarNombre stores the typed name, or the default when it is blank, clears
 * the carried score and loads Main. ShowCanvas flips the canvas visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class InputNameCanvas : MonoBehaviour {

	private Canvas canvas;
	public InputField nombreInput;

	// Use this for initialization
	void Start(){
		canvas = GetComponent<Canvas>();
		if(nombreInput == null){
			Debug.Log("Falta referenciar nombreInput");
		}
	}
	public void AceptarNombre(){
		if(nombreInput != null){
			if(nombreInput.text != string.Empty){
				ScoreManager.Nombre = nombreInput.text;	
			}
			else{
				ScoreManager.Nombre = ScoreManager.nombreDefault;
			}
			ScoreManager.PuntuacionMaxima = 0;
			Application.LoadLevel("Main");
		}
		else{
			Debug.Log("No se puede empezar porque faltan referencias");
		}
		// Runs on both paths and toggles the canvas.
		ShowCanvas();
	}
	public void ShowCanvas(){
		canvas.enabled = !canvas.enabled;
	}
}
