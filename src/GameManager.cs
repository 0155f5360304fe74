/*
 * Runs a level. Awake puts the carried-over score and lives into the HUD, and Start fades in and
 * launches SpawnWaves. SpawnWaves plays a fixed script of seven waves. Once no enemies remain and
 * any boss is gone, it hands the player ship to Mover, fades out and loads the next level. Score
 * and lives live in ScoreManager and ManejadorStatic, so they carry over when the next level
 * loads. Setting OverGame to true stops the wave coroutine, shows the restart and quit buttons and
 * resets the shared score and lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Prefab pools. naves and meteors are picked at random, and escuadrones is picked at random in
	/// wave 4. Waves 3, 5 and 7 alternate navesLoop indices 0 and 1, so index 1 is needed whenever
	/// such a wave spawns two or more ships.
	/// </summary>
	public GameObject[] naves;
	public GameObject[] meteors;
	public GameObject[] escuadrones;
	public GameObject[] navesLoop;
	public GameObject bigBoss;

	/// <summary>
	/// x is the half-width of the spawn line: each random spawn gets an x in [-x, x] with fixed y
	/// and z, so x = 6 gives positions from -6 to 6.
	/// </summary>
	public Vector3 spawnValues;
	public int numAmenazasXOleada;
	public int numAteroidesXOleada;

	public Text scoreText;
	public Text gameOverText;
	public Text readyText;
	public Text lvlTxt;
	public Text nextLvlText;

	public Image fadeBlack;

	public GameObject restartButton;
	public GameObject quitButton;

	/// <summary>
	/// Delays in seconds. startWait is how long READY shows, spawnWaitMin spaces ships within a
	/// group, spawnWaitMax follows groups and loop ships, and waveWait follows every wave.
	/// </summary>
	public float startWait;
	public float spawnWaitMax;
	public float spawnWaitMin;
	public float waveWait;

	/// <summary>
	/// "09" is labelled FINAL STAGE. nextLvl is appended to "Level_" to name the scene loaded after
	/// the last wave.
	/// </summary>
	public string lvl;
	public string nextLvl;

	public Text currentLives;
	public GameObject player;

	private Quaternion spawnRotation;

	public bool withBigBoss;
	/// <summary>
	/// Squadrons still to spawn in wave 4. It is set from escuadrones.Length in Awake and only
	/// counts down.
	/// </summary>
	int escuadronesNum;

	int score;
	bool gameOver;

	//variable para instanciar
	GameObject amenaza;

	/// <summary>
	/// Lives are kept in ManejadorStatic so they carry across scenes; setting them also refreshes
	/// the lives label.
	/// </summary>
	public int LivesPlayer
	{
		get
		{
			return ManejadorStatic.LivesPlayer;
		}
		set
		{
			ManejadorStatic.LivesPlayer = value;
			currentLives.text = string.Empty + value;
		}
	}
	bool OverGame
	{
		get
		{
			return gameOver;
		}
		set
		{
			gameOver = value;
			restartButton.SetActive(value);
			quitButton.SetActive(value);
			if(value){
				// Stops SpawnWaves so no more spawns or level loads follow a game over.
				StopAllCoroutines();

				// A score above 100 is saved as a high score; 100 or less is not saved. In both
				// cases the shared score ends at 0.
				if(score>100){
					ScoreManager.PuntuacionMaxima = score;
					ScoreManager.Guardar();

					score = 0;
				}
				ScoreManager.PuntuacionMaxima = 0;
				LivesPlayer = ManejadorStatic.DefaultLives;
				
				gameOverText.text = "Game Over !";
				// Must come after LivesPlayer is reset, because that setter writes the default lives
				// into the same label.
				currentLives.text = "0";
			}
			else{
				gameOverText.text = string.Empty;
			}
		}
	}
	void Awake () {
		// Score carried in from the previous level; AceptarNombre clears it before a new run.
		score = ScoreManager.PuntuacionMaxima;
		readyText.enabled = false; 
		nextLvlText.enabled = false;
		// Goes through the setter so the buttons are hidden and the game-over text is cleared.
		OverGame = false;
		escuadronesNum = escuadrones.Length;
		UpdateParametros();
		if(lvl != "09"){
			lvlTxt.text = "STAGE " + lvl;
		}
		else{
			lvlTxt.text = "FINAL STAGE";
		}
	}

	void Start () {
		UpdateScore ();

		spawnRotation = Quaternion.identity;
		// Fades the black overlay to transparent over one second; the level end fades it back to
		// opaque.
		fadeBlack.CrossFadeAlpha(0, 1, false);
		StartCoroutine(SpawnWaves());
	}
	/// <summary>
	/// Each pass plays the wave numbered by oleada, increments it, then waits waveWait. Waves 1 to
	/// 7 are scripted. Any later value hits default, which loads another scene.
	/// </summary>
	IEnumerator SpawnWaves(){
		yield return new WaitForSeconds (0.75f);
		readyText.enabled = true;
		iTween.ScaleFrom(readyText.gameObject, new Vector3(0.1f,0.1f,1), 3.0f);
		yield return new WaitForSeconds (startWait);
		readyText.enabled = false;
		int oleada = 1;
		print("INICIO OLEADAS");
		while(true){
			switch(oleada){
			case 1:
				// Wave 1 is one group of random ships spaced spawnWaitMin apart, then three rounds
				// of meteors with random gaps. So numAteroidesXOleada = 4 gives 12 meteors.
				for(int i=0; i< numAmenazasXOleada; i++){
					amenaza = naves[Random.Range(0,naves.Length)];
					Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
					Instantiate(amenaza, spawnPosition, spawnRotation);
					yield return new WaitForSeconds(spawnWaitMin);
				}
				for(int x=0; x<3; x++){
					for(int i =0; i<numAteroidesXOleada; i++){
						amenaza = meteors[Random.Range(0,meteors.Length)];
						Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
						Instantiate(amenaza, spawnPosition, spawnRotation);
						yield return new WaitForSeconds(Random.Range(spawnWaitMin,spawnWaitMax));
					}
					yield return new WaitForSeconds(spawnWaitMax);
					
				} 
				
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;	
			case 2:
				// Wave 2 is two groups of random ships, each group followed by spawnWaitMax.
				for(int x=0; x<2; x++){
					for(int i=0; i< numAmenazasXOleada; i++){
						amenaza = naves[Random.Range(0,naves.Length)];
						Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
						Instantiate(amenaza, spawnPosition, spawnRotation);
						yield return new WaitForSeconds(spawnWaitMin);
					}
					yield return new WaitForSeconds(spawnWaitMax);
				}
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;
			case 3:
				for(int i=0; i<numAmenazasXOleada; i++){
					// Alternates the two loop prefabs 0, 1, 0, 1 and spawns each at its prefab's
					// own position instead of on the spawn line.
					int index = ((i % 2) == 0) ? 0 : 1;
					amenaza = navesLoop[index];
					Instantiate(amenaza, amenaza.transform.position, spawnRotation);
					yield return new WaitForSeconds(spawnWaitMax);
				}
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;
			//Aqui empiezan los escuadrones
			case 4:
				// Spawns one random squadron only when no Enemy-tagged object is left, rechecking
				// every spawnWaitMax seconds until the count runs out. Two groups of ships follow.
				while(escuadronesNum >0){
					if(GameObject.FindGameObjectsWithTag("Enemy").Length==0){
						print("Se instancia es escuadron = " + escuadronesNum);
						amenaza = escuadrones[Random.Range(0,escuadrones.Length)];
						Instantiate(amenaza, amenaza.transform.position, spawnRotation);
						escuadronesNum--;
					}
					print("Se comprueba otra vez el bucle while");
					yield return new WaitForSeconds(spawnWaitMax);
				}
				print("OLEADA = " + oleada+", fin escuadrones");
				for(int x=0; x<2; x++){			
					print("Se instancian naves");

					for(int i=0; i< numAmenazasXOleada; i++){
						amenaza = naves[Random.Range(0,naves.Length)];
						Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
						Instantiate(amenaza, spawnPosition, spawnRotation);
						yield return new WaitForSeconds(spawnWaitMin);
					}
					yield return new WaitForSeconds(spawnWaitMax);


				}
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;
			case 5:
				// Wave 5 first waits for the field to clear, polling every 5 seconds.
				while(GameObject.FindGameObjectsWithTag("Enemy").Length!=0){
					print("AUN QUEDAN ENEMIGOS");
					yield return new WaitForSeconds(5);
				}
				for(int i=0; i< numAmenazasXOleada; i++){
					int index = ((i % 2) == 0) ? 0 : 1;
					amenaza = navesLoop[index];
					Instantiate(amenaza, amenaza.transform.position, spawnRotation);
					yield return new WaitForSeconds(spawnWaitMax);
				}
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;
			case 6:
				for(int i=0; i< numAmenazasXOleada; i++){
				amenaza = naves[Random.Range(0,naves.Length)];
				Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
				Instantiate(amenaza, spawnPosition, spawnRotation);
				yield return new WaitForSeconds(Random.Range(spawnWaitMin,spawnWaitMax));
				}
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;
			case 7:
				//DOS MOVIMIENTOS HORIZONTALS !=
				for(int i=0; i<numAmenazasXOleada; i++){
					print("INSTANCIAMOS NAVELOOP");
					int index = ((i % 2) == 0) ? 0 : 1;
					amenaza = navesLoop[index];
					Instantiate(amenaza, amenaza.transform.position, spawnRotation);
					yield return new WaitForSeconds(spawnWaitMax);
				}
				print("FIN OLEADA = " + oleada);
				oleada++;
				break;
			default:
				print("FIN DE NIVEL, NUM DE OLEADAS = " + oleada);
				// Level end: waits until no Enemy-tagged objects remain. If withBigBoss is set, it
				// then spawns the boss and waits until no BigBoss-tagged object remains.
				while(GameObject.FindGameObjectsWithTag("Enemy").Length!=0){
					print("AUN QUEDAN ENEMIGOS");
					yield return new WaitForSeconds(5);
				}
				
				yield return new WaitForSeconds(1);
				if(withBigBoss){
					amenaza= bigBoss;
					Instantiate(amenaza, amenaza.transform.position, spawnRotation);
					while(GameObject.FindGameObjectsWithTag("BigBoss").Length !=0){
						
						print("BigBoss Activo");
						
						yield return new WaitForSeconds(5);
					}
				}
				yield return new WaitForSeconds(1);
				nextLvlText.enabled = true;
				
				iTween.ScaleFrom(nextLvlText.gameObject, new Vector3(0.1f,0.1f,1), 3.0f);
				yield return new WaitForSeconds (2);
				nextLvlText.enabled = false;
				// Removes player control and firing and enables Mover, which drives the ship
				// forward during the fade.
				player.GetComponent<PlayerWeaponController>().enabled = false;
				player.GetComponent<PlayerController>().enabled =false;
				player.GetComponent<Mover>().enabled =true;
				UpdateParametros();
				fadeBlack.CrossFadeAlpha(1, 2, false);
				yield return new WaitForSeconds (3);

				
				// Hands the score to the next scene, where Awake reads it back.
				ScoreManager.PuntuacionMaxima = score;
				Application.LoadLevel("Level_"+nextLvl);

				break;
			}
			yield return new WaitForSeconds (waveWait);
		}
	}
	
	/// <summary>
	/// Adds the given points and refreshes the label at once.
	/// </summary>
	public void AddScore (int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore();
	}

	void UpdateScore(){
		scoreText.text = string.Empty + score;
	}
	void UpdateParametros(){
		LivesPlayer = ManejadorStatic.LivesPlayer;
	}

	public void GameOver (){
		OverGame = true;
	}
	/// <summary>
	/// Reloads Main as is; the restart button only shows after OverGame has already reset score and
	/// lives.
	/// </summary>
	public void RestartGame(){
		Application.LoadLevel("Main");
	}
	public void Quit(){
		// Uses the same high-score rule as OverGame and also restores the default player name
		// before loading the menu.
		if(score>100){
			ScoreManager.PuntuacionMaxima = score;
			ScoreManager.Guardar();
		}
		ScoreManager.PuntuacionMaxima = 0;
		LivesPlayer = ManejadorStatic.DefaultLives;
		ScoreManager.Nombre = ScoreManager.nombreDefault;
		Application.LoadLevel("MainMenu");
	}
}
