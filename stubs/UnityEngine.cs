// Stand-in for the Unity 4 engine (UnityEngine), which cannot run here: only the members the game's
// scripts call, written from their callers. It draws nothing and plays no sound. The player loop
// that runs the scripts is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public class Object {
	internal bool destroyed;
	static int made;
	readonly int id = ++made;
	public int GetInstanceID () => id;
	public virtual string name { get; set; }

	// As in Unity, an object is false when it is null or destroyed.
	public static implicit operator bool (Object o) => o != null && !o.destroyed;

	/// <summary>
	/// Works at once and only on a GameObject; any other Object fails the cast. Unity can destroy
	/// components too, and it delays the destruction to the end of the frame.
	/// </summary>
	public static void Destroy (Object o) {
		GameObject g = (GameObject)o;
		foreach (Transform child in g.transform.children.ToArray())
			Destroy(child.gameObject);
		g.transform.parent = null;
		g.destroyed = true;
		foreach (Component c in g.components)
			c.destroyed = true;
		GameObject.all.Remove(g);
	}

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = COPY((GameObject)original, null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	static GameObject COPY (GameObject original, Transform parent) {
		GameObject copy = new GameObject(original.name + "(Clone)");
		copy.tag = original.tag;
		copy.transform.parent = parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localRotation = original.transform.localRotation;
		copy.transform.localScale = original.transform.localScale;
		// Components are shallow copies, so a field pointing into the original's hierarchy still
		// points there. Unity's Instantiate redirects such references to the copy.
		foreach (Component c in original.components.Skip(1)) {
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = copy;
			if (k is MonoBehaviour b) b.started = false;
			copy.components.Add(k);
		}
		foreach (Transform child in original.transform.children)
			COPY(child.gameObject, copy.transform);
		return copy;
	}

	public static Object[] FindObjectsOfType (Type type) => GameObject.all.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
}

public class Component : Object {
	public GameObject gameObject;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public AudioSource audio => gameObject.audio;
	public GUITexture guiTexture => gameObject.guiTexture;
	public GUIText guiText => gameObject.guiText;
	public Component GetComponent (Type type) => gameObject.GetComponent(type);
	public Component GetComponent (string type) => gameObject.GetComponent(type);

	public Component[] GetComponentsInChildren (Type type) {
		List<Component> found = gameObject.components.Where(type.IsInstanceOfType).ToList();
		foreach (Transform child in transform.children)
			found.AddRange(child.GetComponentsInChildren(type));
		return found.ToArray();
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	// Runs the named IEnumerator method up to its first yield; the player loop resumes it.
	public void StartCoroutine (string methodName) {
		IEnumerator routine = (IEnumerator)PlayerLoop.METHOD(this, methodName).Invoke(this, null);
		if (routine.MoveNext())
			PlayerLoop.routines.Add((this, routine));
	}
}

public class GameObject : Object {
	internal static List<GameObject> all = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	public string tag = "Untagged";

	public GameObject (string name) {
		this.name = name;
		all.Add(this);
		AddComponent(typeof(Transform));
	}

	public Transform transform => (Transform)components[0];
	public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
	public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
	public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
	public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));

	public Component AddComponent (Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public Component AddComponent (string type) => AddComponent(TYPE(type));
	public Component GetComponent (Type type) => components.Find(type.IsInstanceOfType);
	public Component GetComponent (string type) => GetComponent(TYPE(type));
	static Type TYPE (string name) => typeof(Component).Assembly.GetTypes().First(t => t.Name == name);

	/// <summary>
	/// Matches the plain name only. Unity also takes a path with slashes, and it skips inactive
	/// objects.
	/// </summary>
	public static GameObject Find (string name) => all.Find(g => g.name == name);
	public static GameObject[] FindGameObjectsWithTag (string tag) => all.FindAll(g => g.tag == tag).ToArray();
}

public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;

	// A child keeps its place in the world when it is attached, and then moves with its parent.
	public Transform parent {
		get => parentTransform;
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = p;
			rotation = r;
		}
	}

	public Vector3 position {
		get => parent ? parent.localToWorldMatrix.MultiplyPoint(localPosition) : localPosition;
		set => localPosition = parent ? parent.worldToLocalMatrix.MultiplyPoint(value) : value;
	}

	public Quaternion rotation {
		get => parent ? parent.rotation * localRotation : localRotation;
		set => localRotation = parent ? new Quaternion { q = N.Quaternion.Inverse(parent.rotation.q) } * value : value;
	}

	public Vector3 eulerAngles => rotation.eulerAngles;
	public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation.q);
	public Transform GetChild (int index) => children[index];

	// Turns about an axis of its own, by degrees.
	public void Rotate (Vector3 axis, float angle) {
		localRotation = localRotation * new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180f) };
	}

	// Turns so that forward points at the point, keeping up toward +y.
	public void LookAt (Vector3 point) {
		N.Vector3 d = point - position;
		if (d == N.Vector3.Zero) return;
		d = N.Vector3.Normalize(d);
		rotation = new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), MathF.Asin(-d.Y), 0) };
	}

	public Matrix4x4 localToWorldMatrix {
		get {
			N.Matrix4x4 local = N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(localRotation.q) * N.Matrix4x4.CreateTranslation(localPosition);
			return new Matrix4x4 { m = parent ? local * parent.localToWorldMatrix.m : local };
		}
	}

	public Matrix4x4 worldToLocalMatrix {
		get {
			N.Matrix4x4.Invert(localToWorldMatrix.m, out N.Matrix4x4 inverse);
			return new Matrix4x4 { m = inverse };
		}
	}
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3(v.x, v.y, v.z);
	public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

// Unity's Euler order: z first, then x, then y, as System.Numerics' yaw, pitch and roll.
public struct Quaternion {
	internal N.Quaternion q;
	public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
	public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

	public Vector3 eulerAngles {
		get {
			N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, q), r = N.Vector3.Transform(N.Vector3.UnitX, q), u = N.Vector3.Transform(N.Vector3.UnitY, q);
			return new Vector3(DEGREES(MathF.Asin(Math.Clamp(-f.Y, -1f, 1f))), DEGREES(MathF.Atan2(f.X, f.Z)), DEGREES(MathF.Atan2(r.Y, u.Y)));
		}
		set => q = N.Quaternion.CreateFromYawPitchRoll(value.y * MathF.PI / 180f, value.x * MathF.PI / 180f, value.z * MathF.PI / 180f);
	}

	static float DEGREES (float radians) => (radians * 180f / MathF.PI + 360f) % 360f;
}

// Unity's a * b applies b first; System.Numerics' row vectors apply the left one first.
public struct Matrix4x4 {
	internal N.Matrix4x4 m;
	public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) => new Matrix4x4 { m = b.m * a.m };
	public Vector3 MultiplyPoint (Vector3 v) => N.Vector3.Transform(v, m);
	public Vector3 MultiplyVector (Vector3 v) => N.Vector3.TransformNormal(v, m);
}

public static class Mathf {
	public static float Abs (float f) => Math.Abs(f);
}

public static class Random {
	static System.Random random = new System.Random();
	/// <summary>
	/// Never returns max, while Unity's float Range includes it.
	/// </summary>
	public static float Range (float min, float max) => min + (max - min) * (float)random.NextDouble();
	public static int Range (int min, int max) => random.Next(min, max);
}

public static class Time {
	/// <summary>
	/// The player loop advances this by a fixed 0.02 per frame, not by real time as in Unity.
	/// </summary>
	public static float time;
	public static int frameCount;
}

public static class Screen {
	/// <summary>
	/// A fixed size, where Unity reports the window's.
	/// </summary>
	public static int width = 800;
	public static int height = 480;
}

public enum KeyCode { A, D, S, Escape }

public struct Touch {
	public Vector2 position;
}

public static class Input {
	// The host's part: the keys it holds, mouse button 0 held at mousePosition (pixels from the
	// bottom left), and the touches, for the frames that follow.
	public static HashSet<KeyCode> held = new HashSet<KeyCode>();
	public static bool mouseHeld;
	public static Vector3 mousePosition;
	public static Touch[] touches = new Touch[0];

	static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
	static bool mouseNow, mouseBefore;

	internal static void NEXT () {
		before = now;
		now = new HashSet<KeyCode>(held);
		mouseBefore = mouseNow;
		mouseNow = mouseHeld;
	}

	public static bool GetKey (KeyCode key) => now.Contains(key);
	public static bool GetKeyDown (KeyCode key) => now.Contains(key) && !before.Contains(key);
	/// <summary>
	/// The button number is ignored: every button reads as the one the host holds.
	/// </summary>
	public static bool GetMouseButton (int button) => mouseNow;
	public static bool GetMouseButtonUp (int button) => mouseBefore && !mouseNow;
}

public static class Application {
	public static string loadedLevelName = "";
	public static bool isQuitting;
	internal static string next;
	internal static AsyncOperation loading;

	// Takes effect at the end of the frame.
	public static void LoadLevel (string name) { next = name; }
	public static AsyncOperation LoadLevelAsync (string name) => loading = new AsyncOperation { scene = name };
	public static void Quit () { isQuitting = true; }
	// There is no browser here: the address goes to standard output.
	public static void OpenURL (string url) { Console.WriteLine(url); }
}

public class AsyncOperation {
	internal string scene;
	public float progress;
	public bool isDone;
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class GUI {
	/// <summary>
	/// Draws nothing and gives back value unchanged, where Unity's returns the value after the user
	/// drags it.
	/// </summary>
	public static float HorizontalScrollbar (Rect position, float value, float size, float leftValue, float rightValue) => value;
}

public class Texture : Object { }
public class Material : Object { }

public class Renderer : Component {
	public bool enabled = true;
	public Material[] sharedMaterials = new Material[0];
	/// <summary>
	/// Gives the shared material itself, where Unity's material getter hands out a copy owned by
	/// this renderer.
	/// </summary>
	public Material material { get => sharedMaterials[0]; set => sharedMaterials = new[] { value }; }
}

public class MeshRenderer : Renderer { }

public class MeshFilter : Component {
	public Mesh mesh;
	public Mesh sharedMesh { get => mesh; set => mesh = value; }
}

public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];
	public Vector3[] normals = new Vector3[0];
	public Vector2[] uv = new Vector2[0];
	List<int[]> subMeshes = new List<int[]> { new int[0] };
	public int subMeshCount => subMeshes.Count;
	public int[] GetTriangles (int submesh) => subMeshes[submesh];
	public int[] triangles { get => subMeshes.SelectMany(t => t).ToArray(); set => subMeshes = new List<int[]> { value }; }
}

public class GUITexture : Behaviour {
	public Texture texture;
}

public class GUIText : Behaviour {
	public string text = "";
	public int fontSize;
}

public class AudioSource : Behaviour {
	// The names of the sources played, for the host to read.
	public static List<string> played = new List<string>();
	public bool isPlaying;

	public void Play () {
		if (!enabled) return;
		isPlaying = true;
		played.Add(name);
	}
}

// A sphere of this radius times its object's localScale.x; the player loop sends the triggers.
public class Collider : Component {
	public float radius = 0.5f;
}

public class AddComponentMenu : Attribute {
	public AddComponentMenu (string menuName) { }
}

// Kept in memory.
public static class PlayerPrefs {
	static Dictionary<string, int> values = new Dictionary<string, int>();
	public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
	public static void SetInt (string key, int value) { values[key] = value; }
	public static void DeleteAll () { values.Clear(); }
}
