/*
 * Main menu buttons. Start opens the name-entry canvas and resets the shared lives to the default;
 * the others quit or open the score scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class MainMenuBotones : MonoBehaviour {


	public GameObject inputCanvas;
	private InputNameCanvas inputfield;

	// Use this for initialization
	void Start(){
		if(inputCanvas == null){
			Debug.Log("No se encontro inptNameCanvas object");
			return;
		}
		inputfield = inputCanvas.GetComponent<InputNameCanvas>();
	}
	public void StartButton(){
		// Skipped when no canvas was assigned.
		if (inputCanvas != null){
			inputfield.ShowCanvas();
		}
		ManejadorStatic.LivesPlayer = ManejadorStatic.DefaultLives;
	}
	public void QuitButton(){
		
		Application.Quit();
	}
	public void ScoresButton(){
		Application.LoadLevel("ScoreScene");
	}
}
