// Plain stand-in for the Unity engine, which is not rebuilt here: only the members that this
// project's code, its example and its tests call. No rendering, physics or sound device; the host
// builds the objects, sends the messages and steps the frames with Time.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public bool destroyed; //Set by Destroy so the host can see it

		public static void Destroy(Object obj) {
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag;
		public GameObject parent;
		internal List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		//Looks on this object, then up its parents
		public T GetComponentInParent<T>() where T : Component {
			return GetComponent<T>() ?? parent?.GetComponentInParent<T>();
		}

		//Calls the named method, private ones included, on each of this object's MonoBehaviours
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() where T : Component {
			return gameObject.GetComponentInParent<T>();
		}
	}

	public class MonoBehaviour : Component {
		//Running coroutines and the game time at which each goes on
		List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

		//Runs the routine to its first yield
		public void StartCoroutine(IEnumerator routine) {
			Resume(routine);
		}

		//Stops every coroutine running on this behaviour
		public void StopAllCoroutines() {
			coroutines.Clear();
		}

		void Resume(IEnumerator routine) {
			if (routine.MoveNext()) {
				float wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
				coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + wait));
			}
		}

		//Goes on with the coroutines whose wait is over
		internal void ResumeCoroutines() {
			foreach (var coroutine in coroutines.Where(c => c.Value <= Time.time).ToArray()) {
				coroutines.Remove(coroutine);
				Resume(coroutine.Key);
			}
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time; //Game time in seconds

		//One frame for the host: advances game time, calls Update, then resumes the coroutines
		public static void Step(float dt, params GameObject[] gameObjects) {
			time += dt;
			deltaTime = dt;
			foreach (GameObject gameObject in gameObjects) {
				gameObject.SendMessage("Update");
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>()) {
					behaviour.ResumeCoroutines();
				}
			}
		}
	}

	//Kept in memory
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Component {
	}

	//Records how often it played, there is no sound device
	public class AudioSource : Component {
		public int plays;

		public void Play() {
			plays++;
		}
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class SpriteRenderer : Component {
		public Color color;
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 left = new Vector2(-1, 0);

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 v, float d) {
			return new Vector2(v.x * d, v.y * d);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color clear = new Color(0, 0, 0, 0);

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		//t is clamped to 0..1
		public static Color Lerp(Color from, Color to, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public static bool operator ==(Color lhs, Color rhs) {
			return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
		}

		public static bool operator !=(Color lhs, Color rhs) {
			return !(lhs == rhs);
		}

		public override bool Equals(object other) {
			return other is Color color && this == color;
		}

		public override int GetHashCode() {
			return (r, g, b, a).GetHashCode();
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		public static implicit operator Color32(Color c) {
			return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		}

		static byte Byte(float f) {
			return (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);
		}
	}
}
