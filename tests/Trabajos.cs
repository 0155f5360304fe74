using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuYNombre : Juego {
	[Fact]
	public void MenuPrincipal(){
		Cargar("MainMenu");
		ManejadorStatic.LivesPlayer = 1;
		Jugar("click StartButton");
		Assert.True(Get<Canvas>("InputNameCanvas").enabled);
		Assert.Equal(5, ManejadorStatic.LivesPlayer);
		Jugar("press OutInputNameCanvas 10 10");
		Assert.False(Get<Canvas>("InputNameCanvas").enabled);
		// Quit ends the run, so the click after it never happens.
		Jugar("click QuitButton", "click ScoresButton");
		Assert.NotNull(GameObject.Find("MainMenu"));
		Jugar("click ScoresButton");
		Assert.NotNull(GameObject.Find("ScoreList"));
	}

	[Fact]
	public void AceptarNombreEmpiezaLaFase01(){
		Cargar("MainMenu");
		ScoreManager.PuntuacionMaxima = 700;
		Jugar("click StartButton", "type NombreInput Ana María", "click AceptarButton");
		Assert.Equal("Ana María", ScoreManager.Nombre);
		Assert.Equal(0, ScoreManager.PuntuacionMaxima);
		Assert.Equal("STAGE 01", Texto("LvlText"));
	}

	[Fact]
	public void NombreVacioEsUnknown(){
		ScoreManager.Nombre = "Ana";
		Cargar("MainMenu");
		Jugar("click StartButton", "click AceptarButton");
		Assert.Equal("Unknown", ScoreManager.Nombre);
	}
}

public class TablaDePuntuaciones : Juego {
	/// <summary>The height a copy of the scene's list takes for the given columns and items (400 wide, rows 400x50).</summary>
	static float AltoDeLaLista(int columnas, int elementos){
		var pantalla = Get<ScoreScreen>("ScoreList");
		pantalla.columnCount = columnas;
		pantalla.itemCount = elementos;
		return -Object.Instantiate(pantalla.gameObject).GetComponent<RectTransform>().offsetMin.y;
	}

	[Fact]
	public void PantallaDePuntuaciones(){
		ScoreManager.Nombre = "Ana";
		ScoreManager.PuntuacionMaxima = 1550;
		ScoreManager.Guardar();
		Cargar("ScoreScene");
		string[] filas = GameObject.Find("ScoreList").GetComponentsInChildren<Text>().Select(t => t.name + " " + t.text).ToArray();
		Assert.Equal(20, filas.Length);
		Assert.Equal(new[] { "NombreText Ana", "ScoreText 1550", "NombreText Galaxy Wars", "ScoreText 1500" }, filas.Take(4));
		Assert.Equal("ScoreText 700", filas[19]);
		Assert.Equal(500, AltoDeLaLista(1, 10));
		Assert.Equal(37.5f, AltoDeLaLista(4, 10));
		Assert.Equal(12.5f, AltoDeLaLista(4, 3));
		Jugar("click MenuButton");
		Assert.NotNull(GameObject.Find("StartButton"));
	}

	[Fact]
	public void TablaPorDefectoYGuardar(){
		List<Puntuaciones> tabla = ScoreManager.Cargar();
		Assert.True(File.Exists(Tabla));
		Assert.Equal(Enumerable.Range(1, 15).Reverse().Select(i => i * 100), tabla.Select(p => p.puntuacion));
		Assert.All(tabla, p => Assert.Equal("Galaxy Wars", p.nombre));

		ScoreManager.Nombre = "Ana";
		ScoreManager.PuntuacionMaxima = 250;
		ScoreManager.Guardar();
		tabla = ScoreManager.Cargar();
		Assert.Equal(15, tabla.Count);
		Assert.Equal(tabla.Select(p => p.puntuacion).OrderByDescending(p => p), tabla.Select(p => p.puntuacion));
		Assert.Equal("Ana", tabla[13].nombre);
		Assert.Equal(200, tabla[14].puntuacion);
	}

	[Fact]
	public void ArchivoDanadoSeLeeComoLaTablaPorDefecto(){
		File.WriteAllBytes(Tabla, new byte[] { 40, 0, 0, 0, 9 });
		List<Puntuaciones> tabla = ScoreManager.Cargar();
		Assert.Equal(15, tabla.Count);
		Assert.Equal(1500, tabla[0].puntuacion);
	}
}

public class Fase : Juego {
	[Fact]
	public void SeJuegaLaFaseYSeCargaLaSiguiente(){
		ScoreManager.PuntuacionMaxima = 40;
		Cargar("Main");
		Assert.Equal("STAGE 01", Texto("LvlText"));
		Assert.Equal("5", Texto("LivesText"));
		Assert.Equal("40", Texto("ScoreText"));
		Engine.Step(1);
		Assert.True(Get<Text>("ReadyText").enabled);
		Jugar("press FireArea 0 0");
		bool jefe = false, siguiente = false, sale = false;
		for(int i = 0; i < 10000 && Texto("LvlText") == "STAGE 01"; i++){
			jefe |= GameObject.FindWithTag("BigBoss") != null;
			siguiente |= Get<Text>("NextLvlText").enabled;
			sale |= (Jugador?.transform.position.z ?? 0) > 0;
			Engine.Step(0.02f);
		}
		Assert.True(jefe && siguiente && sale);
		Assert.Equal("STAGE 02", Texto("LvlText"));
		Assert.True(ScoreManager.PuntuacionMaxima > 200);
		Assert.Equal(ScoreManager.PuntuacionMaxima.ToString(), Texto("ScoreText"));
	}

	[Fact]
	public void La09EsLaFaseFinal(){
		Cargar("Level_09");
		Assert.Equal("FINAL STAGE", Texto("LvlText"));
	}
}

public class NaveDelJugador : Juego {
	[Fact]
	public void ElTouchPadMueveLaNave(){
		Cargar("Main");
		Jugar("press TouchPad 0 0", "drag TouchPad 50 0", "wait 0.5");
		Vector3 posicion = Jugador.transform.position;
		Assert.InRange(posicion.x, 2, 3);
		Assert.Equal(-3, posicion.z, 3);
		Assert.True(Jugador.transform.rotation.z < -0.1f);
		Jugar("drag TouchPad 900 900", "wait 3", "release TouchPad 900 900", "wait 0.5");
		Assert.Equal(new Vector3(6, 0, 8), Jugador.transform.position);
	}

	[Fact]
	public void LaCalibracionHaceNeutraLaInclinacionSostenida(){
		Cargar("Main");
		Jugar("tilt 0.5 0 -0.866", "click OptionsButton", "set AccelerometerToggle on", "click OptionsButton", "wait 1");
		Assert.Equal(0, Jugador.transform.position.x, 2);
		Jugar("tilt 0 0 -1", "wait 0.5");
		Assert.True(Jugador.transform.position.x < -1);
	}

	[Fact]
	public void DisparaMientrasSeMantieneElAreaDeDisparo(){
		Cargar("Main");
		Jugar("press FireArea 0 0", "wait 1");
		Assert.InRange(GameObject.FindGameObjectsWithTag("Bolt").Length, 4, 5);
		Assert.True(Jugador.GetComponent<AudioSource>().isPlaying);
		int disparos = GameObject.FindGameObjectsWithTag("Bolt").Length;
		Jugar("release FireArea 0 0", "wait 1");
		Assert.Equal(disparos, GameObject.FindGameObjectsWithTag("Bolt").Length);
	}

	[Fact]
	public void UnDisparoQueDestruyeUnEnemigoSumaSuPuntuacion(){
		Cargar("Main");
		Poner(Nivel.naves[0], 0, 8);
		Jugar("press FireArea 0 0", "wait 1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal("10", Texto("ScoreText"));
	}
}

public class Danos : Juego {
	[Fact]
	public void LosImpactosBajanLaSaludConInvulnerabilidad(){
		Cargar("Main");
		Impacto();
		Assert.Equal(90, Get<Slider>("HealthSlider").value);
		Impacto();
		Assert.Equal(90, Get<Slider>("HealthSlider").value);
		Engine.Step(2);
		Impacto();
		Assert.Equal(80, Get<Slider>("HealthSlider").value);
	}

	[Fact]
	public void SinSaludSePierdeUnaVidaYReaparece(){
		Cargar("Main");
		Jugar("press TouchPad 0 0", "drag TouchPad 0 100", "wait 0.3", "release TouchPad 0 0");
		Jugador.GetComponent<PlayerHealthManager>().currentHealth = 10;
		Impacto();
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal("4", Texto("LivesText"));
		Engine.Step(1);
		Assert.Equal(new Vector3(0, 0, -3), Jugador.transform.position);
		Assert.Equal(100, Get<Slider>("HealthSlider").value);
	}

	[Fact]
	public void LaUltimaVidaTerminaEnGameOverYGuardaLaPuntuacion(){
		GameOverCon(101);
		Assert.Equal("Game Over !", Texto("GameOverText"));
		Assert.Equal("0", Texto("LivesText"));
		Assert.NotNull(GameObject.Find("RestartButton"));
		Assert.NotNull(GameObject.Find("QuitButton"));
		Assert.Contains(ScoreManager.Cargar(), p => p.nombre == "Ana" && p.puntuacion == 101);
	}

	[Fact]
	public void UnaPuntuacionDe100NoSeGuarda(){
		GameOverCon(100);
		Jugar("click QuitButton");
		Assert.False(File.Exists(Tabla));
	}

	[Fact]
	public void TrasElGameOverSeReiniciaOSeVuelveAlMenu(){
		GameOverCon(300);
		Jugar("click RestartButton");
		Assert.Equal("0", Texto("ScoreText"));
		Assert.Equal("5", Texto("LivesText"));
		Nivel.AddScore(250);
		PerderUltimaVida();
		Jugar("click QuitButton");
		Assert.NotNull(GameObject.Find("StartButton"));
		Assert.Equal("Unknown", ScoreManager.Nombre);
		Assert.Equal(new[] { 300, 250 }, ScoreManager.Cargar().Where(p => p.nombre == "Ana").Select(p => p.puntuacion));
	}
}

public class Enemigos : Juego {
	[Fact]
	public void LaNaveAvanzaEsquivaHaciaElCentroYDispara(){
		Cargar("Main");
		GameObject nave = Poner(Nivel.naves[0], 5, 12);
		Engine.Step(1.5f);
		Assert.InRange(nave.transform.position.z, 4, 5);
		Assert.Equal(5, nave.transform.position.x, 1);
		Engine.Step(5);
		Assert.True(nave.transform.position.x < 4);
		Assert.NotNull(GameObject.Find("EnemyBolt"));
		Assert.True(nave.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void DosEnemigosQueSeSolapanPasanAEvasiveManeuver(){
		Cargar("Main");
		GameObject nave = Poner(Nivel.naves[0], 3, 16), loop = Poner(Nivel.navesLoop[0], 0, 0);
		loop.transform.position = new Vector3(3, 0, 16);
		Engine.Step(0.1f);
		Assert.False(nave.GetComponent<ManiobraEvasiva>().enabled || loop.GetComponent<ManiobraEvasiva2>().enabled || loop.GetComponent<iTween>().enabled);
		Assert.True(nave.GetComponent<EvasiveManeuver>().enabled && loop.GetComponent<EvasiveManeuver>().enabled);
		Engine.Step(3);
		Assert.True(loop.transform.position.x < 2.5f);
		Assert.True(nave.transform.position.z < 4);
	}

	[Fact]
	public void NaveLoopSigueSuCaminoYElJefeEntra(){
		Cargar("Main");
		GameObject loop = Poner(Nivel.navesLoop[0], 0, 0), jefe = Poner(Nivel.bigBoss, 0, 20), meteoro = Poner(Nivel.meteors[0], 3, 16);
		Engine.Step(1);
		Assert.Equal(11, meteoro.transform.position.z, 1);
		Assert.Equal(3, meteoro.transform.position.x);
		Assert.NotEqual(Vector3.zero, meteoro.GetComponent<Rigidbody>().angularVelocity);
		Engine.Step(1);
		Assert.True(loop.transform.position.x > -2 && loop.transform.position.z < 16);
		Assert.InRange(jefe.transform.position.z, 7, 9);
		Engine.Step(8);
		Assert.True(jefe.transform.position.x > 4 && jefe.transform.position.z > 8.5f);
	}
}

public class Opciones : Juego {
	[Fact]
	public void PausaGuardaLasOpcionesYLaSiguienteEscenaLasCarga(){
		Cargar("Main");
		var mixer = Get<AudioMasterMixerLvls>("PauseMenu").masterMixer;
		Jugar("click OptionsButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Paused", mixer.snapshot.name);
		Jugar("set MusicSlider -5", "set EffectsSlider -10", "set AccelerometerToggle on", "click OptionsButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Unpaused", mixer.snapshot.name);
		Assert.Equal(-5, PlayerPrefs.GetFloat("musicVol"));
		Cargar("Level_02");
		mixer = Get<AudioMasterMixerLvls>("PauseMenu").masterMixer;
		Assert.Equal(-5, Get<Slider>("MusicSlider").value);
		Assert.Equal(-5, mixer.exposed["musicVol"]);
		Assert.Equal(-10, mixer.exposed["sfxVol"]);
		Assert.True(Get<Toggle>("AccelerometerToggle").isOn);
		Assert.True(Get<PlayerController>("Player").UseAccelerometer);
	}
}
