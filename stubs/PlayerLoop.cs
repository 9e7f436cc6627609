// Stand-in for the Unity engine's player loop: what the engine does each frame to run the scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public static class PlayerLoop {
	internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
	static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

	// One frame: Start for new behaviours, FixedUpdate, the triggers, Update, the coroutines,
	// OnGUI, then the change of level.
	public static void Frame () {
		Time.time += 0.02f;
		Time.frameCount++;
		Input.NEXT();
		foreach (MonoBehaviour b in BEHAVIOURS().Where(b => !b.started && b.enabled)) {
			b.started = true;
			SEND(b, "Start");
		}
		SEND("FixedUpdate");
		TRIGGERS();
		SEND("Update");
		foreach ((MonoBehaviour owner, IEnumerator routine) r in routines.ToArray()) {
			if (r.routine.Current is AsyncOperation wait && !wait.isDone && r.owner) continue;
			if (!r.owner || !r.routine.MoveNext())
				routines.Remove(r);
		}
		SEND("OnGUI");
		AsyncOperation loading = Application.loading;
		if (loading != null) {
			loading.progress += 0.25f;
			if (loading.progress >= 1f) {
				loading.isDone = true;
				Application.next = loading.scene;
			}
		}
		if (Application.next != null) {
			foreach (GameObject g in GameObject.all.ToArray())
				Object.Destroy(g);
			routines.Clear();
			touching.Clear();
			Application.loading = null;
			Application.loadedLevelName = Application.next;
			Application.next = null;
			Scenes.BUILD(Application.loadedLevelName);
		}
	}

	// The behaviours of the objects alive when it is called.
	static IEnumerable<MonoBehaviour> BEHAVIOURS () => GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

	static void SEND (string message) {
		foreach (MonoBehaviour b in BEHAVIOURS().Where(b => b.started))
			SEND(b, message);
	}

	// The scripts' own methods, found by name; only enabled behaviours of live objects get them.
	static void SEND (MonoBehaviour b, string message, params object[] args) {
		if (b.enabled && b)
			METHOD(b, message)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	internal static MethodInfo METHOD (MonoBehaviour b, string name) => b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

	// OnTriggerEnter when two colliders begin to overlap, OnTriggerStay while they do.
	static void TRIGGERS () {
		GameObject[] bodies = GameObject.all.Where(g => g.GetComponent(typeof(Collider)) != null).ToArray();
		HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
		for (int i = 0; i < bodies.Length; i++)
			for (int j = i + 1; j < bodies.Length; j++) {
				GameObject a = bodies[i], b = bodies[j];
				if (!a || !b || N.Vector3.Distance(a.transform.position, b.transform.position) >= REACH(a) + REACH(b)) continue;
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				now.Add((a, b));
				TELL(a, message, b);
				TELL(b, message, a);
			}
		touching = now;
	}

	static float REACH (GameObject g) => ((Collider)g.GetComponent(typeof(Collider))).radius * g.transform.localScale.x;

	static void TELL (GameObject g, string message, GameObject other) {
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.started).ToArray())
			SEND(b, message, other.GetComponent(typeof(Collider)));
	}
}
