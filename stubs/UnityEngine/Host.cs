// Stand-in for the Unity 4.6 engine: the hooks through which a program plays the host. It builds
// the levels, runs the frames in Unity's order, feeds input and keeps what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		// The builder of each level, as the build settings would list the scenes.
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		// What the last frame drew: one line a widget.
		public static List<string> ScreenRecord = new List<string>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static bool building;
		internal static int frameCount;
		internal static int pendingLevel = -1;

		public static IEnumerable<GameObject> Objects { get { return scene; } }

		// Drops every scene object and builds the level; its objects wake once all of them exist.
		public static void Load(int level) {
			if (!Levels.ContainsKey(level))
				throw new ArgumentException("Level " + level + " is not in the build");
			foreach (GameObject gameObject in scene)
				gameObject.inScene = false;
			scene.Clear();
			Physics.touching.Clear();
			Application.loadedLevel = level;
			Console.WriteLine("Loading level " + level);
			building = true;
			try {
				Levels[level]();
			} finally {
				building = false;
			}
			foreach (GameObject gameObject in scene.ToList())
				gameObject.Wake();
		}

		// Takes an object the host made, with its children, out of the scene until it is instantiated.
		public static void Prefab(GameObject prefab) {
			prefab.inScene = false;
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform)
				Prefab(child.gameObject);
		}

		public static void Frame(float deltaTime = 1 / 60f) {
			frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && behaviour.live) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			Send(behaviours, "Update");
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.live)
					behaviour.Resume();
			Send(behaviours, "LateUpdate");
			Physics.Step();
			// Unity runs OnGUI for the input event, then for the repaint that is the frame's screen.
			GUI.Pass(Behaviours(), false);
			ScreenRecord = GUI.Pass(Behaviours(), true);
			Input.NextFrame();
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send(List<MonoBehaviour> behaviours, string message) {
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.live)
					behaviour.Call(message);
		}

		// A click at a GUI point (origin at the top left) in the next frame.
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }

		// A finger down at a GUI point, held until Lift.
		public static void Touch(float x, float y) {
			Input.fingers.Add(new Touch { position = new Vector2(x, Screen.height - y), phase = TouchPhase.Began });
		}

		// Every finger slides to a GUI point.
		public static void Slide(float x, float y) {
			for (int i = 0; i < Input.fingers.Count; i++)
				Input.fingers[i] = new Touch { position = new Vector2(x, Screen.height - y), phase = TouchPhase.Moved };
		}

		public static void Lift() {
			for (int i = 0; i < Input.fingers.Count; i++)
				Input.fingers[i] = new Touch { position = Input.fingers[i].position, phase = TouchPhase.Ended };
		}

		public static void Key(KeyCode key, bool held) {
			if (held)
				Input.keys.Add(key);
			else if (Input.keys.Remove(key))
				Input.keysUp.Add(key);
		}

		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

		public static void Steer(float x) { Input.horizontal = x; }
	}
}
