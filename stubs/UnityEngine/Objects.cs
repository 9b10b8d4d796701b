// Stand-in for the Unity 4.6 engine, not the engine: the objects, components and behaviours that
// the game's scripts use, with the plain lifecycle that lets their own code run. Host.cs holds the
// hooks through which a program plays the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A deep copy of the object with its children and components, put into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (original is Component) ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = source.Copy();
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return (original is Component) ? (Object)copy.GetComponent(original.GetType()) : copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			// Like Unity's serializer, a public GUIStyle field is never left null.
			foreach (FieldInfo field in typeof(T).GetFields())
				if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
					field.SetValue(component, new GUIStyle());
			components.Add(component);
			if (!Host.building)
				Wake();
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public void SetActive(bool value) {
			activeSelf = value;
			if (value && !Host.building)
				Wake();
		}

		// Calls Awake on the behaviours of this object and its children that are active in the
		// scene and have not woken yet.
		internal void Wake() {
			if (!activeInHierarchy || !inScene)
				return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				if (!behaviour.awoken && activeInHierarchy) {
					behaviour.awoken = true;
					behaviour.Call("Awake");
				}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Wake();
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components.Where(c => c != transform)) {
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}

		// Active scene objects, by name or by a path such as "Canvas/CrossingScore".
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			return Host.scene.FirstOrDefault(g => g.activeInHierarchy && g.transform.EndsWith(path));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so a cloned component's field that points at
		/// another object in the copied hierarchy still points at the original, while Unity's
		/// Instantiate points such references at the copies.
		/// </summary>
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				// Setting parent to null throws here, as null has no children list, while Unity
				// moves the transform to the scene root.
				value.children.Add(this);
			}
		}

		// World position: the parent's position plus the local one (no rotation or scale).
		public Vector3 position {
			get { return (parent == null) ? localPosition : parent.position + localPosition; }
			set { localPosition = (parent == null) ? value : value - parent.position; }
		}

		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		// A child path such as "Colliders/RoadCollider", inactive children included.
		public Transform Find(string name) {
			Transform found = this;
			foreach (string part in name.Split('/'))
				if ((found = found.children.FirstOrDefault(c => c.name == part)) == null)
					return null;
			return found;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal bool EndsWith(string[] path) {
			Transform t = this;
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != path[i])
					return false;
			return true;
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field in this stub, so changing it calls no OnEnable or OnDisable, unlike
		/// Unity's enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine { }

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	class Repeat {
		public string methodName;
		public float next, rate;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		List<KeyValuePair<IEnumerator, Func<bool>>> routines = new List<KeyValuePair<IEnumerator, Func<bool>>>();
		List<Repeat> repeats = new List<Repeat>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal bool live { get { return enabled && gameObject.activeInHierarchy && gameObject.inScene; } }

		// Runs the routine to its first yield now; the frame resumes it when its yield is done.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Step(routine);
			return new Coroutine();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			repeats.Add(new Repeat { methodName = methodName, next = Time.time + time, rate = repeatRate });
		}

		void Step(IEnumerator routine) {
			if (!routine.MoveNext())
				return;
			int frame = Host.frameCount;
			float due = (routine.Current is WaitForSeconds) ? Time.time + ((WaitForSeconds)routine.Current).seconds : 0;
			WWW www = routine.Current as WWW;
			Func<bool> done;
			if (www != null)
				done = () => www.isDone;
			else if (routine.Current is WaitForSeconds)
				done = () => Time.time >= due;
			else
				done = () => Host.frameCount > frame;
			routines.Add(new KeyValuePair<IEnumerator, Func<bool>>(routine, done));
		}

		internal void Resume() {
			foreach (KeyValuePair<IEnumerator, Func<bool>> routine in routines.ToList())
				if (routine.Value()) {
					routines.Remove(routine);
					Step(routine.Key);
				}
			foreach (Repeat repeat in repeats)
				if (Time.time >= repeat.next) {
					repeat.next += repeat.rate;
					Call(repeat.methodName);
				}
		}

		// Calls a message such as "Update" or "OnTriggerEnter" when the behaviour has it.
		internal void Call(string message, params object[] args) {
			string key = GetType().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, args);
		}

		internal override Component Clone() {
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.awoken = clone.started = false;
			clone.routines = new List<KeyValuePair<IEnumerator, Func<bool>>>();
			clone.repeats = new List<Repeat>();
			return clone;
		}
	}
}
