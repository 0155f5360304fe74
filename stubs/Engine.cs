// Stand-in for the Unity engine's player loop and services (Time, Debug, Input, Application,
// PlayerPrefs), and the host that drives it: Engine.Scenes, Engine.Step and Engine.Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input {
		/// <summary>The device's stand-in, settable: it starts lying flat, screen up.</summary>
		public static Vector3 acceleration = new Vector3(0, 0, -1);
	}

	public static class Application {
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");

		/// <summary>
		/// Settable here, unlike Unity's read-only property; the getter also creates the folder.
		/// </summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set => dataPath = value;
		}

		public static void LoadLevel(string name) {
			if (Engine.Scenes.ContainsKey(name)) Engine.loading = name;
			else Debug.Log("Scene '" + name + "' is not registered");
		}

		/// <summary>
		/// Only sets a flag that Run checks after the current frame, whereas Unity ends the player.
		/// </summary>
		public static void Quit() => Engine.quit = true;
	}

	/// <summary>Kept in memory, written to a file in persistentDataPath on Save, read back on first use.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string[] entry in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
						prefs[entry[0]] = entry[1] == "int" ? int.Parse(entry[2], CultureInfo.InvariantCulture) : float.Parse(entry[2], CultureInfo.InvariantCulture);
				return prefs;
			}
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static float GetFloat(string key) => Prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetFloat(string key, float value) => Prefs[key] = value;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void DeleteAll() => prefs = new Dictionary<string, object>();

		public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(p =>
			p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}

	public static class Engine {
		/// <summary>Scene name → the set-up that creates its objects, as the editor's scene would.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static string loading;
		internal static bool quit;

		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; public int frame; }
		internal class Pending { public MonoBehaviour owner; public string method; public float due, repeatRate; }

		const float FrameTime = 0.02f;
		static HashSet<long> touching = new HashSet<long>();
		static double clock;
		static float fixedClock;
		static int frame;

		/// <summary>Runs frames of 0.02 s for the given seconds.</summary>
		public static void Step(float seconds) {
			for (int i = (int)Math.Ceiling(seconds / FrameTime - 0.001); i > 0; i--) Frame();
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			foreach (GameObject g in objects.ToArray())
				for (int i = 0; i < g.components.Count; i++)
					if (g.Live && g.components[i] is MonoBehaviour b) yield return b;
		}

		internal static void Wake(IEnumerable<GameObject> list) {
			foreach (GameObject g in list.ToArray())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (!b.awoken && g.Live) { b.awoken = true; b.Send("Awake"); }
		}

		static void Frame() {
			frame++;
			Wake(objects);
			StartPending();
			float dt = FrameTime * Time.timeScale;
			clock += dt;
			Time.time = (float)clock;
			for (fixedClock += dt; fixedClock > FrameTime - 0.0001f; fixedClock -= FrameTime) {
				Time.deltaTime = FrameTime;
				Call("FixedUpdate");
				Physics();
			}
			Time.deltaTime = dt;
			Call("Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner.gameObject.Live) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.until && routines.Contains(r)) Advance(r);
			foreach (Pending p in invokes.ToArray())
				if (p.owner.gameObject.destroyed) invokes.Remove(p);
				else if (Time.time >= p.due) {
					if (p.repeatRate > 0) p.due += p.repeatRate; else invokes.Remove(p);
					p.owner.Send(p.method);
				}
			foreach (GameObject g in destroying.ToArray()) {
				foreach (GameObject d in g.Hierarchy()) { d.destroyed = true; objects.Remove(d); }
				g.transform.SetParent(null);
			}
			destroying.Clear();
			if (loading != null) Load();
		}

		/// <summary>Start once before the first Update while enabled; an IEnumerator Start runs as a coroutine.</summary>
		static void StartPending() {
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && !b.started) {
					b.started = true;
					if (b.Send("Start") is IEnumerator routine) b.StartCoroutine(routine);
				}
		}

		internal static void Advance(Routine r) {
			r.frame = frame;
			if (r.steps.MoveNext()) r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			else routines.Remove(r);
		}

		static void Call(string message) {
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started) b.Send(message);
		}

		/// <summary>Moves the non-kinematic bodies, then sends OnTriggerEnter for each pair of spheres that starts to overlap.</summary>
		static void Physics() {
			// Any two enabled spheres trigger, without the Rigidbody and trigger flag that Unity
			// requires on at least one of them, and only on entering: no OnTriggerStay or
			// OnTriggerExit is sent.
			var colliders = new List<(Collider c, Vector3 at)>();
			GameObject[] live = objects.Where(g => g.Live).ToArray();
			// Bodies move only by velocity: there is no gravity, which Unity applies by default,
			// no contact response, and angularVelocity is not integrated.
			foreach (GameObject g in live)
				if (g.GetComponent<Rigidbody>() is Rigidbody rb && !rb.isKinematic) g.transform.position += rb.velocity * FrameTime;
			foreach (GameObject g in live)
				foreach (Collider c in g.components.OfType<Collider>()) if (c.enabled) colliders.Add((c, g.transform.position));
			colliders.Sort((a, b) => a.at.z.CompareTo(b.at.z));
			float widest = colliders.Count == 0 ? 0 : colliders.Max(e => e.c.radius);
			var now = new HashSet<long>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count && colliders[j].at.z - colliders[i].at.z <= colliders[i].c.radius + widest; j++) {
					(Collider a, Vector3 pa) = colliders[i];
					(Collider b, Vector3 pb) = colliders[j];
					if ((pa - pb).magnitude > a.radius + b.radius) continue;
					long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
					if (now.Add(key) && !touching.Contains(key)) entered.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered) { Trigger(a, b); Trigger(b, a); }
		}

		static void Trigger(Collider self, Collider other) {
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) b.Send("OnTriggerEnter", other);
		}

		static void Load() {
			string name = loading;
			loading = null;
			// Every object goes on load; nothing survives the way DontDestroyOnLoad objects do in
			// Unity.
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			touching.Clear();
			Scenes[name]();
			Wake(objects);
			StartPending();
		}

		/// <summary>A UI element under a disabled Canvas can't be seen or touched.</summary>
		static bool Shown(GameObject g) {
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
			return true;
		}

		static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

		/// <summary>Reads one command a line and runs one frame after each, until quit, Application.Quit or the end of input.</summary>
		public static void Run(TextReader input) {
			quit = false;
			for (string line; !quit && (line = input.ReadLine()) != null; Frame()) {
				string[] words = line.Trim().Split(' ');
				if (words[0] == "wait") Step(Number(words[1]));
				else if (words[0] == "tilt") Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				else if (words[0] == "screen") Screen();
				else if (words[0] == "quit") quit = true;
				else if (words.Length < 2 || !(GameObject.Find(words[1]) is GameObject target) || !Shown(target))
					Debug.Log("Nothing to " + line);
				else Act(words, target, string.Join(" ", words.Skip(2)));
			}
		}

		static void Act(string[] words, GameObject target, string rest) {
			var data = words[0] is "press" or "drag" or "release" ? new PointerEventData { position = new Vector2(Number(words[2]), Number(words[3])) } : null;
			foreach (Component c in target.components.ToArray())
				switch (words[0]) {
					case "click" when c is Button button: button.onClick.Invoke(); break;
					case "type" when c is InputField field: field.text = rest; break;
					case "set" when c is Slider slider: slider.value = Number(rest); break;
					case "set" when c is Toggle toggle: toggle.isOn = rest == "on"; break;
					case "press" when c is IPointerDownHandler down: down.OnPointerDown(data); break;
					case "drag" when c is IDragHandler drag: drag.OnDrag(data); break;
					case "release" when c is IPointerUpHandler up: up.OnPointerUp(data); break;
				}
		}

		static void Screen() {
			foreach (GameObject g in objects.Where(g => g.Live && Shown(g)).ToArray()) {
				foreach (Component c in g.components) {
					string shown = c switch {
						Canvas canvas when canvas.enabled => "canvas " + g.name,
						Text text when text.enabled => g.name + ": " + text.text,
						Slider slider => g.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture),
						Toggle toggle => g.name + ": " + (toggle.isOn ? "on" : "off"),
						InputField field => g.name + ": " + field.text,
						_ => null
					};
					if (shown != null) Console.WriteLine(shown);
				}
				if (g.tag == "Player" || g.tag == "Enemy" || g.tag == "BigBoss") Console.WriteLine(g.tag + " " + g.name + " " + g.transform.position);
			}
		}
	}
}
