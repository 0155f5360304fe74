/*
 * Registrar maps scene names to builder methods that Engine.Load runs when a scene opens. Each
 * builder creates objects through Objeto and Crear, fills the public fields the game scripts read,
 * and hooks UI controls to handlers. Prefab templates stay inactive and are handed to fields
 * instead of acting in the scene. In Nivel the bolt templates come before the player and enemies
 * whose weapons hold them, and the pause menu comes last because its accelerometer toggle captures
 * the player's controller.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Sets up each scene in code, as the editor's scenes would: the objects that the scripts look up,
/// their fields, the prefabs (inactive templates) and the UI's wiring. Art is left out: the meshes
/// and the player's explosion are blank placeholders.
/// </summary>
public static class Escenas {

	/// <summary>
	/// lvl is declared inside the loop so each lambda captures its own string; capturing i would
	/// leave every lambda seeing 10 once the loop ends. Example: i = 3 gives "03", so "Level_03"
	/// runs Nivel("03").
	/// </summary>
	public static void Registrar(){
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["ScoreScene"] = ScoreScene;
		Engine.Scenes["Main"] = () => Nivel("01");
		for(int i = 2; i <= 9; i++){
			string lvl = i.ToString("00");
			Engine.Scenes["Level_" + lvl] = () => Nivel(lvl);
		}
	}

	/// <summary>
	/// The object is parented before localPosition is set, so position is relative to parent, or to
	/// the world when parent is null.
	/// </summary>
	static GameObject Objeto(string name, Transform parent, Vector3 position, string tag = "Untagged"){
		var objeto = new GameObject(name) { tag = tag };
		objeto.transform.SetParent(parent);
		objeto.transform.localPosition = position;
		return objeto;
	}

	static T Crear<T>(string name, Transform parent = null) where T : Component, new(){
		return Objeto(name, parent, Vector3.zero).AddComponent<T>();
	}

	static GameObject Boton(string name, UnityAction accion, Transform parent = null){
		var boton = Crear<Button>(name, parent);
		boton.onClick.AddListener(accion);
		return boton.gameObject;
	}

	static GameObject Prefab(GameObject objeto){
		objeto.SetActive(false);
		return objeto;
	}

	/// <summary>
	/// Engine's physics step skips a kinematic body, so only its scripts move it; the others move
	/// by their velocity each fixed step.
	/// </summary>
	static void Cuerpo(GameObject objeto, float radius, bool kinematic = false){
		objeto.AddComponent<Rigidbody>().isKinematic = kinematic;
		objeto.AddComponent<Collider>().radius = radius;
	}

	/// <summary>
	/// The name panel's Canvas starts disabled, so its field and accept button cannot be seen or
	/// touched until the canvas is enabled.
	/// </summary>
	static void MainMenu(){
		var menu = Crear<MainMenuBotones>("MainMenu");
		var panel = Crear<Canvas>("InputNameCanvas");
		panel.enabled = false;
		var nombre = panel.gameObject.AddComponent<InputNameCanvas>();
		nombre.nombreInput = Crear<InputField>("NombreInput", panel.transform);
		Boton("AceptarButton", nombre.AceptarNombre, panel.transform);
		Crear<OutInputNameCanvas>("OutInputNameCanvas", panel.transform).inputfield = nombre;
		menu.inputCanvas = panel.gameObject;
		Boton("StartButton", menu.StartButton);
		Boton("ScoresButton", menu.ScoresButton);
		Boton("QuitButton", menu.QuitButton);
	}

	static void ScoreScene(){
		var lista = Crear<RectTransform>("ScoreList");
		lista.rect = new Rect(0, 0, 400, 500);
		var fila = Prefab(new GameObject("ScoreItem"));
		fila.AddComponent<RectTransform>().rect = new Rect(0, 0, 400, 50);
		Crear<Text>("NombreText", fila.transform);
		Crear<Text>("ScoreText", fila.transform);
		var pantalla = lista.gameObject.AddComponent<ScoreScreen>();
		pantalla.itemPrefab = fila;
		Boton("MenuButton", pantalla.irAMenu);
	}

	/// <summary>
	/// Movement boxes: enemies keep z between 2 and 22, and the player's box spans z from -4 to 8,
	/// which contains its start at z = -3.
	/// </summary>
	static readonly Boundary limitesJugador = new Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 8 };
	static readonly Boundary limitesEnemigo = new Boundary { xMin = -6, xMax = 6, zMin = 2, zMax = 22 };

	/// <summary>
	/// What every enemy carries: body, weapon with its sound, EvasiveManeuver for when two overlap,
	/// and DestroyByContact.
	/// </summary>
	static GameObject Enemigo(string name, Transform parent, Vector3 position, string tag, float radius, bool kinematic, int scoreValue, GameObject disparo){
		var enemigo = Objeto(name, parent, position, tag);
		Cuerpo(enemigo, radius, kinematic);
		enemigo.AddComponent<AudioSource>();
		var arma = enemigo.AddComponent<WeaponController>();
		arma.shot = disparo;
		// The spawn point sits on the -z side just outside the sphere: radius 0.8 puts it at z =
		// -1.1, beyond 0.8 plus an enemy bolt's 0.2, so a bolt placed there does not start out
		// touching its shooter.
		arma.shotSpawn = Objeto("ShotSpawn", enemigo.transform, new Vector3(0, 0, -radius - 0.3f)).transform;
		var evasiva = enemigo.AddComponent<EvasiveManeuver>();
		// Engine.StartPending skips disabled scripts, so Start, which records the forward speed
		// and starts Evade, waits until another script enables it.
		evasiva.enabled = false;
		evasiva.boundary = limitesEnemigo;
		evasiva.tilt = 4;
		evasiva.dodge = 5;
		evasiva.smoothing = 7.5f;
		evasiva.startWait = new Vector2(0.5f, 1);
		evasiva.maneuverTime = evasiva.maneuverWait = new Vector2(1, 2);
		var contacto = enemigo.AddComponent<DestroyByContact>();
		contacto.scoreValue = scoreValue;
		contacto.damage = 10;
		return enemigo;
	}

	/// <summary>
	/// Non-kinematic, so Engine's physics moves this ship by its velocity each fixed step.
	/// </summary>
	static GameObject Nave(string name, Transform parent, Vector3 position, GameObject disparo){
		var nave = Enemigo(name, parent, position, "Enemy", 0.8f, false, 10, disparo);
		var maniobra = nave.AddComponent<ManiobraEvasiva>();
		maniobra.boundary = limitesEnemigo;
		maniobra.tilt = 4;
		maniobra.dodge = 5;
		maniobra.smoothing = 7.5f;
		maniobra.maneuverTime = maniobra.maneuverWait = new Vector2(1, 2);
		maniobra.speed = -5;
		maniobra.tiempo = 1.5f;
		return nave;
	}

	/// <summary>
	/// Pairs the numbers as x, z into root PathPoint objects; the integer division drops an odd
	/// last number. Example: (-5, 12, 5, 8) gives (-5, 0, 12) and (5, 0, 8).
	/// </summary>
	static Transform[] Camino(params float[] xz){
		var puntos = new Transform[xz.Length / 2];
		for(int i = 0; i < puntos.Length; i++){
			puntos[i] = Objeto("PathPoint", null, new Vector3(xz[2 * i], 0, xz[2 * i + 1])).transform;
		}
		return puntos;
	}

	static GameObject NaveLoop(string name, GameObject disparo, params float[] camino){
		var nave = Prefab(Enemigo(name, null, Vector3.zero, "Enemy", 0.8f, true, 20, disparo));
		var maniobra = nave.AddComponent<ManiobraEvasiva2>();
		maniobra.boundary = limitesEnemigo;
		maniobra.tiempo = 8;
		maniobra.tilt = 4;
		maniobra.iTweenLoop = "loop";
		maniobra.paths = Camino(camino);
		return nave;
	}

	/// <summary>
	/// One stage: lvl "01" is the scene "Main", the others "Level_"+lvl; "09" is the final stage.
	/// </summary>
	static void Nivel(string lvl){
		// Crear leaves objects Untagged, so the tag is set here; DestroyByContact finds this
		// object by "GameController" in its Start.
		var gm = Crear<GameManager>("GameController");
		gm.gameObject.tag = "GameController";
		Transform ui = gm.transform;
		gm.lvl = lvl;
		gm.nextLvl = (int.Parse(lvl) + 1).ToString("00");
		gm.scoreText = Crear<Text>("ScoreText", ui);
		gm.gameOverText = Crear<Text>("GameOverText", ui);
		gm.readyText = Crear<Text>("ReadyText", ui);
		gm.readyText.text = "READY";
		gm.lvlTxt = Crear<Text>("LvlText", ui);
		gm.nextLvlText = Crear<Text>("NextLvlText", ui);
		gm.nextLvlText.text = "NEXT LEVEL";
		gm.currentLives = Crear<Text>("LivesText", ui);
		gm.fadeBlack = Crear<Image>("FadeBlack", ui);
		gm.restartButton = Boton("RestartButton", gm.RestartGame, ui);
		gm.quitButton = Boton("QuitButton", gm.Quit, ui);
		gm.spawnValues = new Vector3(6, 0, 16);
		gm.numAmenazasXOleada = 6;
		gm.numAteroidesXOleada = 3;
		gm.startWait = 2;
		gm.spawnWaitMin = 0.5f;
		gm.spawnWaitMax = 1.5f;
		gm.waveWait = 2;
		gm.withBigBoss = true;

		var bala = Prefab(Objeto("Bolt", null, Vector3.zero, "Bolt"));
		Cuerpo(bala, 0.2f);
		bala.AddComponent<Mover>().speed = 20;

		// The enemy bolt is left Untagged, so enemies' DestroyByContact ignores it. Its own
		// scoreValue stays 0, so a Bolt that hits it destroys both for no points.
		var balaEnemiga = Prefab(Objeto("EnemyBolt", null, Vector3.zero));
		Cuerpo(balaEnemiga, 0.2f);
		balaEnemiga.AddComponent<Mover>().speed = -10;
		balaEnemiga.AddComponent<DestroyByContact>().damage = 10;

		var jugador = Objeto("Player", null, new Vector3(0, 0, -3), "Player");
		gm.player = jugador;
		jugador.AddComponent<Rigidbody>();
		jugador.AddComponent<MeshCollider>().radius = 0.8f;
		jugador.AddComponent<Renderer>();
		jugador.AddComponent<AudioSource>();
		Objeto("engines_player", jugador.transform, new Vector3(0, 0, -1));
		var control = jugador.AddComponent<PlayerController>();
		control.touchPad = Crear<SimpleTouchPad>("TouchPad");
		control.speed = 10;
		control.tilt = 4;
		control.boundary = limitesJugador;
		var salud = jugador.AddComponent<PlayerHealthManager>();
		salud.healthSlider = Crear<Slider>("HealthSlider", ui);
		salud.healthSlider.value = salud.startingHealth;
		salud.gameController = gm;
		salud.playerExplosion = Prefab(new GameObject("PlayerExplosion"));
		var arma = jugador.AddComponent<PlayerWeaponController>();
		arma.fireButton = Crear<SimpleTouchAreaButton>("FireArea");
		arma.fireRate = 0.25f;
		arma.shot = bala;
		arma.shotSpawn = Objeto("ShotSpawn", jugador.transform, new Vector3(0, 0, 1.2f)).transform;
		var mover = jugador.AddComponent<Mover>();
		mover.speed = 5;
		mover.enabled = false;

		gm.naves = new[] { Prefab(Nave("EnemyShip", null, Vector3.zero, balaEnemiga)) };

		var meteoro = Prefab(new GameObject("Meteor"));
		Cuerpo(meteoro, 0.6f);
		meteoro.AddComponent<Mover>().speed = -5;
		meteoro.AddComponent<RandomRotaror>().tumble = 5;
		var choque = meteoro.AddComponent<DestroyByContact>();
		choque.scoreValue = 5;
		choque.damage = 10;
		gm.meteors = new[] { meteoro };

		// Squadron e has 3 + e ships spread over x = -4..4, with every second ship 2 further back.
		// For e = 0, x = -4, 0, 4 at z = 16, 18, 16; for e = 1 the step is 8/3, giving x = -4,
		// -1.33, 1.33, 4.
		gm.escuadrones = new GameObject[2];
		for(int e = 0; e < 2; e++){
			var escuadron = Prefab(new GameObject("Squadron" + e));
			for(int n = 0; n < 3 + e; n++){
				Nave("EnemyShip", escuadron.transform, new Vector3(-4 + n * 8f / (2 + e), 0, 16 + n % 2 * 2), balaEnemiga);
			}
			gm.escuadrones[e] = escuadron;
		}

		gm.navesLoop = new[] {
			NaveLoop("LoopShip1", balaEnemiga, -8, 18, 6, 12, -6, 8, 6, 4),
			NaveLoop("LoopShip2", balaEnemiga, 8, 18, -6, 12, 6, 8, -6, 4)
		};

		var jefe = Prefab(Enemigo("BigBoss", null, new Vector3(0, 0, 20), "BigBoss", 1.5f, true, 100, balaEnemiga));
		var maniobraJefe = jefe.AddComponent<ManiobraEvasivaBigBoss1>();
		maniobraJefe.boundary = limitesEnemigo;
		maniobraJefe.tiempo = 6;
		// The boss path runs round the corners of a rectangle: (-5, 12), (5, 12), (5, 8), (-5, 8).
		maniobraJefe.paths = Camino(-5, 12, 5, 12, 5, 8, -5, 8);
		gm.bigBoss = jefe;

		// One mixer serves both snapshots and the volume sliders; the pause Canvas starts
		// disabled, which hides its controls until it is enabled.
		var mixer = new AudioMixer();
		var pausa = Crear<Canvas>("PauseMenu");
		pausa.enabled = false;
		var menu = pausa.gameObject.AddComponent<PauseMenuManager>();
		menu.paused = new AudioMixerSnapshot { name = "Paused", audioMixer = mixer };
		menu.unpaused = new AudioMixerSnapshot { name = "Unpaused", audioMixer = mixer };
		var niveles = pausa.gameObject.AddComponent<AudioMasterMixerLvls>();
		niveles.masterMixer = mixer;
		Crear<Slider>("MusicSlider", pausa.transform).onValueChanged.AddListener(niveles.SetMusicLvl);
		Crear<Slider>("EffectsSlider", pausa.transform).onValueChanged.AddListener(niveles.SetSfxLvl);
		Crear<Toggle>("AudioToggle", pausa.transform).isOn = true;
		Crear<Toggle>("AccelerometerToggle", pausa.transform).onValueChanged.AddListener(valor => control.UseAccelerometer = valor);
		// This button sits at the root, outside the disabled pause canvas, so it stays reachable
		// while the menu is hidden.
		Boton("OptionsButton", menu.OptionsMenuCanvas);
	}
}
