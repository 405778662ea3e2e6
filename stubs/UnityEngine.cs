// Stand-in for the parts of Unity's UnityEngine that this project calls; Unity itself can't run here.
// The scene is the list of live GameObjects; the player in Player.cs steps its frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		public static implicit operator bool(Object obj) { return (object)obj != null && !obj.destroyed; }

		public static void DestroyImmediate(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go == null) return;
			GameObject.scene.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return scene.Find(go => go.activeSelf && go.name == name);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			c.SendMessage("Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public void SendMessage(string methodName)
		{
			// Only this component's own method is called, unlike Unity's SendMessage, which calls
			// it on every script on the GameObject.
			var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", Math.Round(x, 2) + 0.0, Math.Round(y, 2) + 0.0, Math.Round(z, 2) + 0.0); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360, len = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float s = (float)(Math.Sin(half) / len);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// Unity's order: around z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double ex = Math.Asin(Math.Clamp(-m12, -1, 1)), ey = Math.Atan2(m02, m22), ez = Math.Atan2(m10, m11);
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double rad)
		{
			return (float)((Math.Round(rad * 180 / Math.PI, 4) % 360 + 360) % 360);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public enum KeyCode { W, S, A, D, Space, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		internal static HashSet<string> clicked = new HashSet<string>();
		/// <summary>
		/// The rectangle is ignored and a click is read from the frame's label list, where Unity
		/// hit-tests the mouse.
		/// </summary>
		public static bool Button(Rect position, string text) { return clicked.Contains(text); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 here; in Unity it is the current window width in pixels.
		/// </summary>
		public static int width { get { return 1024; } }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.1 s here, whereas Unity measures the real time since the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 0.1f; } }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// Only prints the name, where Unity would load that scene.
		/// </summary>
		public static void LoadLevel(string name) { Console.WriteLine("Application.LoadLevel: " + name); }
	}

	// Kept in PlayerPrefs.txt in the current folder, a "key<TAB>value" line each, written at every Set.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		internal static void Load()
		{
			prefs = new Dictionary<string, string>();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] kv = line.Split('\t', 2);
				if (kv.Length == 2) prefs[kv[0]] = kv[1];
			}
		}

		static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in prefs) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static string GetString(string key)
		{
			if (prefs == null) Load();
			string value;
			return prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			if (prefs == null) Load();
			prefs[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
	}
}
