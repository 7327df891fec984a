// Stand-in for the game engine's UnityEngine API (Unity 4 style): not the engine, only the members that the
// game's scripts call, with plain behaviour. Objects live in one static scene; Engine.Frame runs one frame and
// Engine.Build (set by the host) builds a scene that Application.LoadLevel asks for. Quaternion keeps Euler angles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> Objects = new List<GameObject>();
		public static Action<string> Build;
		internal static string pending;
		internal static List<(MonoBehaviour b, IEnumerator e, float due)> co = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Reset() {
			Objects.Clear(); co.Clear(); touching.Clear(); PlayerPrefs.d.Clear();
			pending = null; Application.loadedLevelName = ""; Time.time = 0;
		}

		internal static List<T> All<T>() {
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToList();
		}

		public static void Frame(float dt) {
			Time.deltaTime = dt; Time.time += dt;
			foreach (var r in All<Rigidbody>()) {
				r.transform.position += r.velocity * dt;
				r.velocity = r.velocity * Math.Max(0, 1 - r.drag * dt);
			}
			Contacts();
			var bs = All<MonoBehaviour>();
			// Awake waits until the frame after the script is added, unlike Unity, which calls it
			// inside AddComponent.
			foreach (var b in bs) if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
			foreach (var b in bs.Where(b => b.enabled && b.gameObject.activeInHierarchy)) {
				if (!b.started) { b.started = true; b.Call("Start"); }
				if (b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
			}
			foreach (var c in co.ToList()) if (c.due <= Time.time) { co.Remove(c); if (c.b.gameObject.activeInHierarchy) c.b.StartCoroutine(c.e); }
			foreach (var b in All<MonoBehaviour>()) if (b.enabled && b.started) b.Call("OnGUI");
			if (pending == null) return;
			Application.loadedLevelName = pending; pending = null;
			foreach (var g in Objects.Where(g => !g.kept).ToList()) Object.Destroy(g);
			touching.Clear();
			Build?.Invoke(Application.loadedLevelName);
		}

		static void Contacts() {
			var cs = All<Collider>();
			for (int i = 0; i < cs.Count; i++) for (int j = i + 1; j < cs.Count; j++) {
				Collider a = cs[i], b = cs[j];
				if (!a.rigidbody && !b.rigidbody) continue;
				// Contact is an overlap of axis-aligned boxes taken from position and size alone.
				// Rotation and scale are ignored, unlike Unity's colliders, which turn and scale
				// with their transform.
				bool now = Enumerable.Range(0, 3).All(k => Math.Abs(a.transform.position[k] - b.transform.position[k]) <= (a.size[k] + b.size[k]) / 2);
				if (now == touching.Contains((a, b))) continue;
				if (now) touching.Add((a, b)); else touching.Remove((a, b));
				if (a.isTrigger || b.isTrigger) {
					string m = now ? "OnTriggerEnter" : "OnTriggerExit";
					a.gameObject.SendMessage(m, b); b.gameObject.SendMessage(m, a);
				} else if (now) {
					Vector3 rel = (a.rigidbody ? a.rigidbody.velocity : Vector3.zero) - (b.rigidbody ? b.rigidbody.velocity : Vector3.zero);
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = -rel });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = rel });
				}
			}
		}
	}

	public class Object {
		public string name;
		internal bool destroyed, kept;
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		public static Object FindObjectOfType(Type t) { return Engine.All<Component>().FirstOrDefault(t.IsInstanceOfType); }
		public static void DontDestroyOnLoad(Object o) { o.kept = true; }
		/// <summary>
		/// Destruction happens at once here, unlike Unity, which delays it until after the current
		/// frame's updates.
		/// </summary>
		public static void Destroy(Object o) {
			o.destroyed = true;
			var c = o as Component;
			if (c != null) c.gameObject.comps.Remove(c);
			var g = o as GameObject;
			if (g == null) return;
			Engine.Objects.Remove(g);
			foreach (var k in g.comps) k.destroyed = true;
			foreach (var child in Engine.Objects.Where(x => x.transform.parent == g.transform).ToList()) Destroy(child);
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public GameObject(string name) { this.name = name; Engine.Objects.Add(this); transform = AddComponent<Transform>(); }
		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; comps.Add(c); return c; }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type t) { return comps.FirstOrDefault(t.IsInstanceOfType); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		/// <summary>
		/// A message that no script handles is dropped silently, unlike Unity's default, which logs
		/// an error.
		/// </summary>
		public void SendMessage(string method, object arg = null) {
			foreach (var b in comps.OfType<MonoBehaviour>().ToList()) b.Call(method, arg);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal void Call(string method, object arg = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
		public void StartCoroutine(IEnumerator e) {
			// Any yield other than WaitForSeconds is due at once, so a coroutine started in Update
			// resumes in that same frame, unlike Unity, which resumes it on the next frame.
			if (e.MoveNext()) Engine.co.Add((this, e, Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Setting parent never moves the child, and position is always world. In Unity a child
		/// follows its parent's movement.
		/// </summary>
		public Transform parent;
		Vector3 angles;
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
		}
		public Quaternion rotation { get { return Quaternion.Euler(angles.x, angles.y, angles.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
		public void Rotate(Vector3 v) { eulerAngles = angles + v; }
		public void LookAt(Transform t) {
			Vector3 d = t.position - position;
			eulerAngles = new Vector3(Mathf.Atan2(-d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero = new Vector3(0, 0, 0), forward = new Vector3(0, 0, 1), left = new Vector3(-1, 0, 0);
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return a * (1 / f); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
		// turns v about z, then x, then y, left-handed
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double r = q.eulerAngles.z * Math.PI / 180, s = Math.Sin(r), c = Math.Cos(r);
			v = new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
			r = q.eulerAngles.x * Math.PI / 180; s = Math.Sin(r); c = Math.Cos(r);
			v = new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
			r = q.eulerAngles.y * Math.PI / 180; s = Math.Sin(r); c = Math.Cos(r);
			return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp01(float t) { return Math.Clamp(t, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpAngle(float a, float b, float t) {
			float d = ((b - a) % 360 + 360) % 360;
			return a + (d > 180 ? d - 360 : d) * Clamp01(t);
		}
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	/// <summary>
	/// timeScale is never read, so deltaTime is the frame's step unscaled, unlike Unity, where
	/// timeScale scales deltaTime.
	/// </summary>
	public static class Time { public static float deltaTime, time, timeScale = 1; }

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory until Engine.Reset clears them, unlike Unity, which saves
		/// them between runs.
		/// </summary>
		internal static Dictionary<string, object> d = new Dictionary<string, object>();
		static T Get<T>(string key, T missing) { object v; return d.TryGetValue(key, out v) && v is T ? (T)v : missing; }
		public static int GetInt(string key, int missing = 0) { return Get(key, missing); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { d[key] = value; }
		public static void SetString(string key, string value) { d[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static bool isLoadingLevel { get { return Engine.pending != null; } }
		public static void LoadLevel(string name) { Engine.pending = name; Console.WriteLine("load " + name); }
	}

	public struct RaycastHit { public Collider collider; }

	public static class Physics {
		// the nearest collider box on the ray within distance, boxes holding the origin left out
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			foreach (var c in Engine.All<Collider>()) {
				float near = 0, far = float.MaxValue;
				bool inside = true;
				for (int k = 0; k < 3; k++) {
					float lo = c.transform.position[k] - c.size[k] / 2, hi = lo + c.size[k], o = origin[k], d = direction[k];
					inside &= o >= lo && o <= hi;
					if (Math.Abs(d) < 1e-6f) { if (o < lo || o > hi) far = -1; continue; }
					near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
					far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
				}
				if (!inside && near <= far && near <= distance) { distance = near; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component { public Vector3 size; public bool isTrigger; }
	public class Collision { public GameObject gameObject; public Vector3 relativeVelocity; }
	public class Rigidbody : Component { public Vector3 velocity; public float drag; }
	public class Camera : Behaviour { }
	public class TextMesh : Component { }
	public class Material { public Color color; }
	public class GUIText : Behaviour { public string text = ""; public Material material = new Material(); }
	public class Texture : Object { }
	public class Mesh { public Vector3[] normals; public int[][] triangles;
		public int subMeshCount { get { return triangles.Length; } }
		public int[] GetTriangles(int m) { return (int[])triangles[m].Clone(); }
		public void SetTriangles(int[] t, int m) { triangles[m] = t; }
	}
	public class MeshFilter : Component { public Mesh mesh; }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color red = new Color(1, 0, 0), yellow = new Color(1, 0.92f, 0.016f), green = new Color(0, 1, 0);
		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Rect {
		float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height); }
	}
	/// <summary>
	/// A fixed 800 by 600, unlike Unity, where these follow the game window.
	/// </summary>
	public static class Screen { public static int width = 800, height = 600; }
	public enum ScaleMode { StretchToFill }
	public static class GUI {
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { Console.WriteLine("draw " + t.name + " at " + r + " " + m); }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	/// <summary>
	/// Adds nothing here, unlike Unity, which adds the named component along with the script.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
