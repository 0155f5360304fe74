// Stand-in for the Unity engine's built-in components: physics, rendering, audio, the UI, the
// audio mixer, pointer events and UnityEvent. No device: a renderer draws nothing and a sound
// only marks itself playing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
	}

	/// <summary>A trigger sphere of the given radius around the object's position.</summary>
	public class Collider : Behaviour {
		static int count;
		internal readonly int id = ++count;
		public float radius = 0.5f;
	}

	/// <summary>
	/// A sphere here; in Unity a MeshCollider follows the mesh's shape.
	/// </summary>
	public class MeshCollider : Collider { }
	public class Renderer : Behaviour { }
	public class Canvas : Behaviour { }

	public class AudioSource : Behaviour {
		public bool isPlaying;
		/// <summary>
		/// Only sets the flag, which never clears; in Unity isPlaying turns false when the clip
		/// ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class RectTransform : Component {
		public Rect rect;
		public Vector2 offsetMin, offsetMax;
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour {
		public float alpha = 1;
		float fromAlpha, toAlpha, duration, elapsed;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			fromAlpha = this.alpha;
			toAlpha = alpha;
			this.duration = duration;
			elapsed = 0;
		}

		void Update() {
			if (elapsed >= duration) return;
			elapsed += Time.deltaTime;
			alpha = fromAlpha + (toAlpha - fromAlpha) * Mathf.Clamp(elapsed / duration, 0, 1);
		}
	}

	/// <summary>A control whose value fires onValueChanged when it changes.</summary>
	public class Control<T> : MonoBehaviour {
		T current;
		public readonly UnityEvent<T> onValueChanged = new UnityEvent<T>();
		protected T Current {
			get => current;
			set { if (!EqualityComparer<T>.Default.Equals(current, value)) { current = value; onValueChanged.Invoke(value); } }
		}
	}

	public class Slider : Control<float> {
		/// <summary>
		/// Not clamped here; Unity's Slider keeps value between minValue and maxValue, 0 to 1 by
		/// default.
		/// </summary>
		public float value { get => Current; set => Current = value; }
	}

	public class Toggle : Control<bool> {
		public bool isOn { get => Current; set => Current = value; }
	}

	public class InputField : MonoBehaviour {
		public string text = "";
	}

	public class Button : MonoBehaviour {
		public readonly UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		public readonly Dictionary<string, float> exposed = new Dictionary<string, float>();
		public AudioMixerSnapshot snapshot;
		/// <summary>
		/// Any name is stored and true is returned; Unity returns false for a parameter that is not
		/// exposed.
		/// </summary>
		public bool SetFloat(string name, float value) { exposed[name] = value; return true; }
	}

	public class AudioMixerSnapshot : Object {
		public AudioMixer audioMixer;
		public void TransitionTo(float timeToReach) => audioMixer.snapshot = this;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}
