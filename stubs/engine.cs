// Stand-in for the game engine (namespace UnityEngine), which cannot be had here: not the engine,
// only the members that src/ and host/ call, written from their callers so the scripts run in a console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
	public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion {
	N.Quaternion q;
	Quaternion(N.Quaternion q) { this.q = q; }
	const float rad = MathF.PI / 180;
	public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
	internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(q));

	// Turns Z, then X, then Y, as the engine does.
	public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
	public static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
	public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);

	// 0..360; at X 90 or 270 the whole turn goes into Y and Z is 0
	public Vector3 eulerAngles { get {
		float x = q.X, y = q.Y, z = q.Z, w = q.W, m12 = 2 * (y * z - x * w);
		if (MathF.Abs(m12) > 0.9999f)
			return angles(MathF.Asin(-Math.Clamp(m12, -1, 1)), MathF.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z)), 0);
		return angles(MathF.Asin(-m12), MathF.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y)), MathF.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z)));
	} }
	static Vector3 angles(float x, float y, float z) => new Vector3(degrees(x), degrees(y), degrees(z));
	static float degrees(float r) => ((r / rad) % 360 + 360) % 360;

	// aims +Z along forward with +Y up
	public static Quaternion LookRotation(Vector3 forward) {
		N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z)), y = N.Vector3.Cross(z, x);
		return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
	}
	public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
		float angle = Angle(from, to);
		return angle == 0 ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, Math.Min(1, maxDegreesDelta / angle)));
	}
	public static float Angle(Quaternion a, Quaternion b) => MathF.Acos(Math.Min(MathF.Abs(N.Quaternion.Dot(a.q, b.q)), 1)) * 2 / rad;
}

public static class Mathf {
	public static float Max(float a, float b) => Math.Max(a, b);
	public static int Abs(int value) => Math.Abs(value);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public record struct Color(float r, float g, float b, float a) {
	public static Color white => new Color(1, 1, 1, 1);
	public static Color green => new Color(0, 1, 0, 1);
	public override string ToString() => this == white ? "white" : this == green ? "green" : $"rgba({r}, {g}, {b}, {a})";
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 center => new Vector2(x + width / 2, y + height / 2);
	public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public static class Random {
	static System.Random random = new System.Random();
	public static void InitState(int seed) { random = new System.Random(seed); }
	// int: max excluded; float: both ends included
	public static int Range(int min, int max) => random.Next(min, max);
	public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
}

public static class Time {
	public static float time, deltaTime, timeScale = 1;
}

/// <summary>
/// Only three keys exist in this stub, where Unity's KeyCode names every key.
/// </summary>
public enum KeyCode { Return, Escape, Space }
public enum TouchPhase { Began, Moved, Stationary, Ended }
public struct Touch { public Vector2 position; public TouchPhase phase; public int fingerId; }

// set by the host
public static class Input {
	public static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static Vector3 acceleration;
	public static Touch[] touches = new Touch[0];
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
	public static bool GetKeyUp(KeyCode key) => up.Contains(key);
	/// <summary>
	/// An axis never set reads 0 in this stub, while Unity throws an ArgumentException for an axis
	/// not set up in its input settings.
	/// </summary>
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public class Object {
	public virtual string name { get; set; }

	// copies the object with its children and components; fields that point inside it point at the copy
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var map = new Dictionary<object, object>();
		GameObject copy = Engine.copy(original as GameObject ?? ((Component)original).gameObject, null, map);
		// Only fields holding engine objects are pointed at the copy. Lists and arrays stay shared
		// with the original, whereas Unity's Instantiate gives the copy its own serialized arrays
		// and lists.
		foreach (Component c in map.Values.OfType<Component>())
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object v && map.TryGetValue(v, out object inside)) f.SetValue(c, inside);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return (Object)map[original];
	}
	/// <summary>
	/// Destroy here sends no OnDestroy, and destroying a component only detaches it; Unity calls
	/// OnDestroy on destroyed scripts.
	/// </summary>
	public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
	/// <summary>
	/// Only a GameObject is accepted here. Unity also takes a component and keeps its object, but a
	/// component here throws InvalidCastException.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal bool active = true, kept;
	internal List<Component> components = new List<Component>();
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.all.Add(this); }
	public GameObject gameObject => this;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	/// <summary>
	/// No OnEnable or OnDisable is sent in this stub, unlike Unity.
	/// </summary>
	public void SetActive(bool value) { active = value; }
	/// <summary>
	/// Awake waits for the next Step in this stub, while Unity calls it inside AddComponent on an
	/// active object.
	/// </summary>
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// When no script has the method, nothing happens here. Unity by default logs an error when a
	/// message finds no receiver.
	/// </summary>
	public void SendMessage(string methodName, object value = null) { foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.call(b, methodName, value); }
	public static GameObject Find(string name) => Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	internal Component clone() => (Component)MemberwiseClone();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;
	public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	public void StartCoroutine(IEnumerator routine) => Engine.resume(this, routine);
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// a child follows its parent's position and rotation
public class Transform : Component {
	Transform up_;
	internal List<Transform> children = new List<Transform>();
	internal Vector3 localPosition;
	internal Quaternion localRotation = Quaternion.identity;
	// keeps the world position and rotation, as the engine does
	public Transform parent { get => up_; set {
		Vector3 p = position;
		Quaternion r = rotation;
		up_?.children.Remove(this);
		up_ = value;
		value?.children.Add(this);
		position = p;
		rotation = r;
	} }
	public Vector3 position {
		get => up_ == null ? localPosition : up_.position + up_.rotation * localPosition;
		set => localPosition = up_ == null ? value : up_.rotation.inverse * (value - up_.position);
	}
	public Quaternion rotation {
		get => up_ == null ? localRotation : up_.rotation * localRotation;
		set => localRotation = up_ == null ? value : up_.rotation.inverse * value;
	}
	public Vector3 eulerAngles => rotation.eulerAngles;
	public Vector3 right => rotation * Vector3.right;
	public Vector3 up => rotation * Vector3.up;
	public Vector3 forward => rotation * new Vector3(0, 0, 1);
	public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
}

// mass 1; each fixed step of 0.02 s moves the body by its velocity; no gravity, no contacts
public class Rigidbody : Component {
	public Vector3 velocity, centerOfMass;
	public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
	/// <summary>
	/// The position is ignored, so no turning results, unlike Unity, which adds torque for a force
	/// off the centre of mass.
	/// </summary>
	public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
}

// a box of size around the object's position
public class Collider : Component {
	public bool enabled = true, isTrigger;
	public Vector3 size = new Vector3(1, 1, 1);
}

public class Collision { public GameObject gameObject; }
public struct RaycastHit { public Collider collider; }

public static class Physics {
	public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

	// nearest enabled box along the ray; a ray that starts inside a box does not hit it
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = default;
		N.Vector3 o = origin, d = N.Vector3.Normalize(direction);
		foreach (Collider c in Engine.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList()) {
			N.Vector3 low = (N.Vector3)c.transform.position - (N.Vector3)c.size / 2, high = low + (N.Vector3)c.size;
			if (N.Vector3.Clamp(o, low, high) == o) continue;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3 && near <= far; i++) {
				if (d[i] == 0) { if (o[i] < low[i] || o[i] > high[i]) near = float.MaxValue; continue; }
				float a = (low[i] - o[i]) / d[i], b = (high[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			if (near <= far) { hitInfo.collider = c; maxDistance = near; }
		}
		return hitInfo.collider != null;
	}
}

public class Material { public Color color = Color.white; }
public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }
public class Light : Behaviour { public float intensity = 1; }
/// <summary>
/// Play does nothing in this stub, so no sound is made.
/// </summary>
public class AudioSource : Behaviour { public void Play() { } }
public static class AudioListener { public static float volume = 1; }
public class TextMesh : Component { public string text; }
public class GUIText : Behaviour { public string text; public int fontSize; }
public class Texture2D : Object { }

// a screen rectangle in pixels
public class GUITexture : Behaviour {
	public Rect pixelInset;
	public bool HitTest(Vector2 screenPosition) => pixelInset.Contains(screenPosition);
	public Rect GetScreenRect() => pixelInset;
}

// records what is drawn, clipped by its groups, for the host to show
public static class GUI {
	public static List<(Texture2D texture, float width)> drawn = new List<(Texture2D, float)>();
	static Stack<Rect> groups = new Stack<Rect>();
	public static void BeginGroup(Rect position) => groups.Push(clip(position));
	public static void EndGroup() => groups.Pop();
	public static void DrawTexture(Rect position, Texture2D image) => drawn.Add((image, clip(position).width));
	static Rect clip(Rect r) {
		Rect c = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height);
		float x = c.x + r.x, y = c.y + r.y;
		return new Rect(x, y, Math.Max(0, Math.Min(x + r.width, c.x + c.width) - x), Math.Max(0, Math.Min(y + r.height, c.y + c.height) - y));
	}
}

/// <summary>
/// The screen size is fixed at 960 by 640 here, unlike Unity, where it follows the device or
/// window.
/// </summary>
public static class Screen { public static int width = 960, height = 640, sleepTimeout; }
public static class SleepTimeout { public const int NeverSleep = -1; }
public static class Debug { public static void DrawRay(Vector3 start, Vector3 dir, Color color) { } }

// kept in a plain file in the working folder
public static class PlayerPrefs {
	const string file = "playerprefs.txt";
	static Dictionary<string, int> read() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
	public static int GetInt(string key, int defaultValue) => read().TryGetValue(key, out int v) ? v : defaultValue;
	public static void SetInt(string key, int value) { var d = read(); d[key] = value; File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value)); }
}

public static class Application {
	public static void LoadLevel(string name) { Engine.level = name; }
	public static void Quit() { Engine.send("OnApplicationQuit"); Console.WriteLine("quit"); Engine.quit = true; }
	public static void OpenURL(string url) => Console.WriteLine("open " + url);
}

// The engine's frame loop, which the host calls; not an engine class.
public static class Engine {
	public static List<GameObject> all = new List<GameObject>();
	public static Action<string> loader;
	public static bool quit;
	internal static string level;
	internal static List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
	internal static List<(MonoBehaviour b, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
	internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
	static float fixedLeft;

	public static void reset() {
		all.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear();
		level = null; quit = false; Time.time = fixedLeft = 0; Time.timeScale = 1;
		Input.down.Clear(); Input.up.Clear(); Input.axes.Clear(); Input.touches = new Touch[0];
		Input.acceleration = new Vector3(0, -0.5f, 0); // the device held at rest
	}

	// one frame, of 0.02 s unless told; fixed steps of 0.02 s run as their time comes
	public static void Step(float frame = 0.02f) {
		foreach (MonoBehaviour b in live()) if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; call(b, "Awake"); }
		foreach (MonoBehaviour b in live()) if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; call(b, "Start"); }
		float dt = frame * Time.timeScale;
		Time.time += dt;
		for (fixedLeft += dt; fixedLeft > 0.0199f; fixedLeft -= 0.02f) {
			Time.deltaTime = 0.02f;
			send("FixedUpdate");
			foreach (GameObject g in all.Where(g => g.activeInHierarchy)) if (g.GetComponent<Rigidbody>() is Rigidbody r) g.transform.position = g.transform.position + r.velocity * 0.02f;
		}
		Time.deltaTime = dt;
		send("Update");
		GUI.drawn.Clear();
		send("OnGUI");
		foreach (var i in invokes.Where(i => i.at <= Time.time).ToList()) { invokes.Remove(i); if (all.Contains(i.b.gameObject)) call(i.b, i.method); }
		foreach (var r in routines.Where(r => r.at <= Time.time).ToList()) { routines.Remove(r); if (all.Contains(r.b.gameObject)) resume(r.b, r.routine); }
		foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); remove(d.obj); }
		for (int i = 0; i < Input.touches.Length; i++) if (Input.touches[i].phase == TouchPhase.Began) Input.touches[i].phase = TouchPhase.Stationary;
		if (level != null) {
			string name = level;
			level = null;
			all.RemoveAll(g => !kept(g));
			loader(name);
		}
	}

	static List<MonoBehaviour> live() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	static bool kept(GameObject g) => g.kept || g.transform.parent != null && kept(g.transform.parent.gameObject);

	internal static void send(string method) {
		foreach (MonoBehaviour b in live()) if (b.enabled && b.gameObject.activeInHierarchy) call(b, method);
	}

	// calls the named method, private ones too, as the engine does; an error is printed and the game goes on
	internal static void call(MonoBehaviour b, string method, object arg = null) {
		MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try {
			m?.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
		} catch (TargetInvocationException e) {
			Console.WriteLine("error in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message);
		}
	}

	internal static void resume(MonoBehaviour b, IEnumerator routine) {
		if (routine.MoveNext()) routines.Add((b, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	static void remove(Object obj) {
		if (obj is Component c) { c.gameObject.components.Remove(c); return; }
		var g = (GameObject)obj;
		all.Remove(g);
		foreach (Transform t in g.transform.children) remove(t.gameObject);
	}

	internal static GameObject copy(GameObject source, Transform parent, Dictionary<object, object> map) {
		var g = new GameObject(source.name) { tag = source.tag, active = source.active };
		map[source] = g;
		map[source.transform] = g.transform;
		g.transform.parent = parent;
		g.transform.localPosition = source.transform.localPosition;
		g.transform.localRotation = source.transform.localRotation;
		foreach (Component c in source.components.Where(c => !(c is Transform))) {
			Component k = c.clone();
			k.gameObject = g;
			g.components.Add(k);
			map[c] = k;
		}
		foreach (Transform t in source.transform.children) copy(t.gameObject, g.transform, map);
		return g;
	}
}
}
