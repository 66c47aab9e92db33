// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the types and members
// that the scripts in src/ and the example call. Nothing is drawn; EngineLoop runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		bool active = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			EngineLoop.objects.Add(this);
		}
		public bool activeSelf => active;
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
			return c;
		}
		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}
	public class Transform : Component { }

	public class Behaviour : Component {
		public bool enabled = true;
	}
	public class Collider : Behaviour { }
	public class Collider2D : Behaviour { }

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine at once up to its first yield; EngineLoop steps the rest.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine(routine);
			co.Step();
			if (!co.done) EngineLoop.coroutines.Add(co);
			return co;
		}
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
		public Sprite sprite;
	}
	public class Sprite : Object { }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1f, 1f, 1f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// A running routine. It waits for the time of a WaitForSeconds, for the end of a yielded
	/// Coroutine, or else for one frame.
	/// </summary>
	public class Coroutine : YieldInstruction {
		readonly IEnumerator routine;
		double resumeat;
		Coroutine waitfor;
		internal bool done;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal bool Ready => waitfor != null ? waitfor.done : EngineLoop.time >= resumeat - 1e-6;

		internal void Step() {
			if (!routine.MoveNext()) { done = true; return; }
			waitfor = routine.Current as Coroutine;
			resumeat = routine.Current is WaitForSeconds w ? EngineLoop.time + w.seconds : EngineLoop.time + 1e-5;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class TextAsset : Object {
		public string text;
	}

	/// <summary>Loads name.* from the Resources folder beside the program.</summary>
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) {
				if (typeof(T) == typeof(TextAsset)) return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
			}
			return null;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}
