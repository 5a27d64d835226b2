// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts and the start call,
// and FrameLoop, a small frame loop in place of the engine's own. Nothing is drawn or heard; Physics is a ray test against sphere colliders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public float magnitude => ((N.Vector3)this).Length();
	public static Vector3 operator + (Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
	public static Vector3 operator - (Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
	public static Vector3 operator * (Vector3 a, float f) => (N.Vector3)a * f;
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Mathf.Clamp01(t));
	public static Vector3 MoveTowards (Vector3 a, Vector3 b, float maxDelta) { float d = (b - a).magnitude; return d <= maxDelta ? b : a + (b - a) * (maxDelta / d); }
	public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3(v.x, v.y, v.z);
	public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a, b, Mathf.Clamp01(t));
	public static Vector3 operator * (Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
	public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
	public static implicit operator Quaternion (N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color red => new Color(1, 0, 0, 1);
	public static Color Lerp (Color a, Color b, float t) { t = Mathf.Clamp01(t); return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
}

public static class Mathf {
	public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
	public static float Clamp01 (float t) => Math.Clamp(t, 0f, 1f);
	public static float MoveTowards (float a, float b, float maxDelta) => Math.Abs(b - a) <= maxDelta ? b : a + Math.Sign(b - a) * maxDelta;
}

public static class Time {
	public static float time, deltaTime;
}

public static class Random {
	static System.Random random = new System.Random();
	public static int seed { set { random = new System.Random(value); } }
	public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
	public static int Range (int min, int max) => random.Next(min, max);
	public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1); return v; } }
}

public static class Application {
	/// <summary>
	/// Unity's default is −1, where the platform decides the rate. Here 30 sets the fixed frame
	/// step.
	/// </summary>
	public static int targetFrameRate = 30;
	public static string loadedLevelName;
	public static void LoadLevel (string name) { FrameLoop.next = name; }
}

public static class Debug {
	/// <summary>
	/// The body is empty, so nothing is drawn, unlike Unity, which draws the ray in the Scene view.
	/// </summary>
	public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
}

public class Object {
	public string name;
	/// <summary>
	/// The component is removed at once and anything that is not a Component is ignored. Unity
	/// delays destruction until after the current Update loop and also destroys GameObjects.
	/// </summary>
	public static void Destroy (Object obj) { if (obj is Component c) c.gameObject.components.Remove(c); }
}

public class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	public readonly Transform transform;
	public bool activeSelf { get; private set; } = true;
	public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); FrameLoop.objects.Add(this); }
	public static GameObject Find (string name) => FrameLoop.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
	public void SetActive (bool value) { activeSelf = value; }
	public void SendMessage (string methodName) {
		var receivers = components.Where(c => FrameLoop.Method(c, methodName) != null).ToList();
		// Throws when no component has the method. Unity logs this as an error by default and goes
		// on.
		if (receivers.Count == 0) throw new MissingMethodException($"SendMessage {methodName} has no receiver!");
		foreach (var c in receivers) FrameLoop.Call(c, methodName);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T> () => gameObject.GetComponent<T>();
}

// No parenting: local and world values are the same.
public class Transform : Component {
	public Vector3 position, localScale = new Vector3(1, 1, 1);
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localPosition { get => position; set => position = value; }
	public Quaternion localRotation { get => rotation; set => rotation = value; }
	public Vector3 right => rotation * Vector3.right;
	public Vector3 up => rotation * Vector3.up;
	public Vector3 forward => rotation * new Vector3(0, 0, 1);
	// Unity's order: z, then x, then y.
	public Vector3 eulerAngles {
		get { var q = rotation; return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))), Degrees(MathF.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))), Degrees(MathF.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z)))); }
		set { rotation = N.Quaternion.CreateFromYawPitchRoll(value.y * Mathf.Deg2Rad, value.x * Mathf.Deg2Rad, value.z * Mathf.Deg2Rad); }
	}
	static float Degrees (float radians) => (radians * Mathf.Rad2Deg + 360f) % 360f;
}

public class Behaviour : Component {
	public bool enabled = true;
	internal bool started;
}

public class MonoBehaviour : Behaviour {
	public void Invoke (string methodName, float time) { FrameLoop.invokes.Add((this, methodName, Time.time + time)); }
}

public class Light : Behaviour {
	public float intensity = 1f;
	public Color color = new Color(1, 1, 1, 1);
}

// Camera.main: the first camera of the level.
public class Camera : Behaviour {
	/// <summary>
	/// No tag or enabled check. Unity's Camera.main takes only an enabled camera tagged MainCamera.
	/// </summary>
	public static Camera main => FrameLoop.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public class Material {
	public Color color = new Color(1, 1, 1, 1);
}

public class Renderer : Component {
	public Material material = new Material();
}

public class AudioClip : Object {
	public float length;
}

// Plays its clip once from the level's start, as with Play On Awake; clipPlayed makes known each PlayClipAtPoint.
public class AudioSource : Behaviour {
	public AudioClip clip;
	public float time, volume = 1f;
	public static Action<AudioClip, Vector3> clipPlayed;
	public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { clipPlayed?.Invoke(clip, position); }
	void Update () { if (clip != null && time < clip.length) time += Time.deltaTime; }
}

public class SphereCollider : Component {
	public float radius = 0.5f;
}

public struct RaycastHit {
	public float distance;
}

public static class Physics {
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
		hit = new RaycastHit { distance = float.MaxValue };
		var dir = N.Vector3.Normalize(direction);
		foreach (var o in FrameLoop.objects.Where(o => o.activeSelf)) {
			var collider = o.GetComponent<SphereCollider>();
			if (collider == null) continue;
			N.Vector3 m = origin - o.transform.position;
			float b = N.Vector3.Dot(m, dir), disc = b * b - m.LengthSquared() + collider.radius * collider.radius;
			float t = -b - MathF.Sqrt(disc);
			if (disc >= 0 && t >= 0 && t <= maxDistance && t < hit.distance) hit.distance = t;
		}
		return hit.distance <= maxDistance;
	}
}

// The engine's frame loop. The start registers a builder for each level in levels; Frame runs one frame:
// a level asked for by LoadLevel replaces all objects, Time advances, new behaviours get Start, all get Update, then due Invokes run.
public static class FrameLoop {
	public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<(Component target, string method, float time)> invokes = new List<(Component, string, float)>();
	internal static string next;

	public static void Frame () {
		if (next != null) {
			objects.Clear();
			invokes.Clear();
			Application.loadedLevelName = next;
			next = null;
			levels[Application.loadedLevelName]();
		}
		// A fixed step from the frame rate, for example 1/45 s at 45. Unity measures the real time
		// that each frame took.
		Time.deltaTime = 1f / Application.targetFrameRate;
		Time.time += Time.deltaTime;
		var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
		foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
		foreach (var b in live) Call(b, "Update");
		foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) { invokes.Remove(i); Call(i.target, i.method); }
	}

	internal static MethodInfo Method (Component c, string name) => c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	internal static void Call (Component c, string name) => Method(c, name)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
}
