using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the scenes that Escenas sets up and plays them through the host's
/// commands, with persistentDataPath in a temporary folder and empty PlayerPrefs.
/// </summary>
public abstract class Juego {
	static readonly string carpeta = Directory.CreateTempSubdirectory("program-tests").FullName;

	protected static string Tabla => Path.Combine(carpeta, "puntuacion.dat");

	protected Juego(){
		Application.persistentDataPath = carpeta;
		Escenas.Registrar();
		File.Delete(Tabla);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Input.acceleration = new Vector3(0, 0, -1);
		ManejadorStatic.LivesPlayer = ManejadorStatic.DefaultLives;
		ScoreManager.PuntuacionMaxima = 0;
		ScoreManager.Nombre = ScoreManager.nombreDefault;
	}

	protected static void Cargar(string escena){
		Application.LoadLevel(escena);
		Engine.Step(0.02f);
	}

	protected static void Jugar(params string[] comandos) => Engine.Run(new StringReader(string.Join("\n", comandos)));

	protected static T Get<T>(string nombre) => GameObject.Find(nombre).GetComponent<T>();

	protected static string Texto(string nombre) => Get<Text>(nombre).text;

	protected static GameObject Jugador => GameObject.Find("Player");

	protected static GameManager Nivel => Get<GameManager>("GameController");

	/// <summary>Puts a copy of one of the stage's prefabs on the field.</summary>
	protected static GameObject Poner(GameObject prefab, float x, float z) => Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);

	/// <summary>An enemy bolt fired just above the player.</summary>
	protected static void Impacto(){
		Poner(Nivel.naves[0].GetComponent<WeaponController>().shot, 0, 0);
		Engine.Step(0.4f);
	}

	/// <summary>Ana plays stage 01 carrying this score and loses her last life.</summary>
	protected static void GameOverCon(int puntuacion){
		ScoreManager.Nombre = "Ana";
		ScoreManager.PuntuacionMaxima = puntuacion;
		Cargar("Main");
		PerderUltimaVida();
	}

	/// <summary>The last life's health runs out.</summary>
	protected static void PerderUltimaVida(){
		ManejadorStatic.LivesPlayer = 1;
		Jugador.GetComponent<PlayerHealthManager>().currentHealth = 10;
		Impacto();
	}
}
