using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Pausing toggles Time.timeScale between 0 and 1 and switches the mixer snapshot. Audio and
/// control choices are written to PlayerPrefs each time the game resumes.
/// </summary>
public class PauseMenuManager : MonoBehaviour {
	public AudioMixerSnapshot paused;
	public AudioMixerSnapshot unpaused;

	private Slider musicSlider;
	private Slider effectsSlider;
	private Toggle audioToggle;
	private Toggle accelerometerToggle;
	private Canvas canvas;

	/// <summary>
	/// Used only when no "musicVol" has been saved. DefaultEffectsLevel has no initializer, so the
	/// effects fallback is 0.
	/// </summary>
	private float DefaultVolumeLevel = -17.3f;
	private float DefaultEffectsLevel;



	// Use this for initialization
	void Awake(){

	}
	void Start () {
		// Prefs load first because Lowpass below calls Guardar; saving before loading would
		// overwrite them with the sliders' scene values. GameObject.Find sees only active objects,
		// so the sliders and toggles must be active now.
		CargarPrefs();
		canvas = GetComponent<Canvas>();
		// Time.timeScale is global and outlives a scene load, so a scene entered while paused
		// would otherwise start frozen.
		Time.timeScale = 1;
		Lowpass();
	}
	//LLAMAMOS AL OPCIONES DESDE EL MENU PAUSE
	public void OptionsMenuCanvas(){
		canvas.enabled = !canvas.enabled;
		Pause();
	}

	void Pause(){
		// Any nonzero scale counts as running and becomes 0.
		Time.timeScale = Time.timeScale == 0 ? 1 : 0;
		Lowpass();
	}

	/// <summary>
	/// Saving happens only when leaving pause, so changes made in the menu are stored when it
	/// closes.
	/// </summary>
	void Lowpass(){
		if(Time.timeScale == 0){
			paused.TransitionTo(0.01f);
		}
		else{
			unpaused.TransitionTo(0.01f);
			Guardar();
		}
	}
	//En esta funcion obtenemos los datos guardados en preferencias.
	void CargarPrefs(){
		GameObject slider = GameObject.Find("MusicSlider");//busca el objecto cuyo nombre sea MusicSlider y lo nombramos como slider
		if(slider != null){//se asegura de que lo ha encontrado
			musicSlider = slider.GetComponent<Slider>();//Obtenemos el componente Slider en caso de que lo haya y lo cogemos asignandolo a una variable de este subscript
			//musicSlider es una variable de este subscript, slider es subscript q hemos creado y q también es un slider
			//y de esta manera hacemos que los dos sean iguales y a su vez vinculados a distintos archivos.
			if(musicSlider != null){//por si le falta el componente
				print("musicSlider.value = " + musicSlider.value);
				print("PlayerPrefs.GetFloat(musicVol) = " + PlayerPrefs.GetFloat("musicVol"));
				print("PlayerPrefs.HasKey(musicVol)=  " + PlayerPrefs.HasKey("musicVol"));
				// HasKey is checked because GetFloat gives 0 for a missing key, not the default
				// level.
				musicSlider.value = PlayerPrefs.HasKey("musicVol") ? PlayerPrefs.GetFloat("musicVol") : DefaultVolumeLevel;//al musicSlider le asignamos un valor procedente de las preferencias del juego
				//este sería un condicional, o q irse a uno o a otro.
				//si es true la parte de delante de los "?" en caso de que ya hayan sido guardadas las preferencias, GetFloat obtendría musicVol q existe, ya que antes lo hemos guardado
				print("musicSlider.value = " + musicSlider.value);
				print("PlayerPrefs.HasKey(musicVol)=  " + PlayerPrefs.HasKey("musicVol"));
				// Pushes the loaded level straight into the mixer so the sound matches the slider.
				GetComponent<AudioMasterMixerLvls>().SetMusicLvl(musicSlider.value);//llamamos al subscript de manejador de musica y le damos el valor que tendría el nivel de sonido
			}
			else{
				Debug.Log("["+ slider.name+ "] - Does not contain a Slider Component!");
			}
		}
		else{
			Debug.Log("Could not find an active GameObject named Volume Slider!");
		}
		//parecido al anterior de arriba
		slider = GameObject.Find("EffectsSlider");
		if(slider != null){
			effectsSlider = slider.GetComponent<Slider>();
			if(effectsSlider != null){
				print("effectsSlider.value = " + effectsSlider.value);
				print("PlayerPrefs.GetFloat(sfxVol) = " + PlayerPrefs.GetFloat("sfxVol"));
				
				effectsSlider.value = PlayerPrefs.HasKey("sfxVol") ? PlayerPrefs.GetFloat("sfxVol") : DefaultEffectsLevel;
				GetComponent<AudioMasterMixerLvls>().SetSfxLvl(effectsSlider.value);
			}
			else{
				Debug.Log("["+ slider.name+ "] - Does not contain a Slider Component!");
			}
		}
		else{
			Debug.Log("Could not find an active GameObject named Effects Slider!");
		}
		//pasa lo mismo con los anteriores, ahora lo unico distinto es el valor que le pasamos que es con un condicional, podemos hacerlo de otra manera.
		GameObject audioOptions= GameObject.Find("AudioToggle");
		if(audioOptions != null){
			audioToggle = audioOptions.GetComponent<Toggle>();
			if(audioToggle != null){
				int val = audioToggle.isOn? 1:0;
				print("audioToggle.isOn = " + val);
				print("PlayerPrefs.GetInt(audioToggle, val) = " + PlayerPrefs.GetInt("audioToggle", val));
				// With no saved value, the toggle keeps its current scene state.
				audioToggle.isOn = PlayerPrefs.GetInt("audioToggle", val) != 0 ? true : false;
			}
			else{
				Debug.Log("["+ audioOptions.name+ "] - Does not contain a Toogle Component!");
				
			}
		}
		else{
			Debug.Log("Could not find an active GameObject named audioToggle!");
		}
		GameObject touchOptions= GameObject.Find("AccelerometerToggle");
		if(touchOptions != null){
			accelerometerToggle = touchOptions.GetComponent<Toggle>();
			if(accelerometerToggle != null){
				int val = accelerometerToggle.isOn? 1:0;
				print("accelerometerToggle.isOn = " + accelerometerToggle.isOn);
				print("PlayerPrefs.GetInt(accelerometerToggle, val) " + PlayerPrefs.GetInt("accelerometerToggle", val));
				// Same rule as the audio toggle: the saved int wins, otherwise the current state
				// stays.
				accelerometerToggle.isOn = PlayerPrefs.GetInt("accelerometerToggle", val) != 0 ? true : false;
			}
			else{
				Debug.Log("["+ touchOptions.name+ "] - Does not contain a Slider Component!");
				
			}
		}
		else{
			Debug.Log("Could not find an active GameObject named accelerometerToggle!");
		}
	}
	///Esta funcion tmb guarda las preferencias pero solo
	//la deberiamos de llamar pq si no la llamamos, pese a modificar los sliders o toggles no se guardarian
	void Guardar(){
		//guardamos lo que el usuario ha cambiado en su volumen en preferencias
		PlayerPrefs.SetFloat("musicVol", musicSlider.value);
		//y con cada toggle/slider lo mismo.
		PlayerPrefs.SetFloat("sfxVol", effectsSlider.value);
		//para el Toggle hacemos uso de una condición la cual guarda el valor para que en la proxima partida
		//si lo has apagado o encendido se mantenga.
		//Si audioOptions.isOn existe es = 1, sino = 0
		PlayerPrefs.SetInt("audioToggle", audioToggle.isOn ? 1 : 0);

		// Only the accelerometer toggle may be absent here. The sliders and the audio toggle must
		// have been found in CargarPrefs.
		if(accelerometerToggle != null){
			//mas do lo mismo
			PlayerPrefs.SetInt("accelerometerToggle", accelerometerToggle.isOn ? 1 : 0);
		}
		else{
			Debug.Log("No hay accelerometerToogle");
			
		}



		//guardamos los datos en el archivo
		PlayerPrefs.Save();
	}
}
