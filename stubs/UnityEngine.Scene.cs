// Stand-in for the Unity engine (UnityEngine): the scene with its game objects and components, the
// message calls, coroutines and the frame loop. The host (example/) builds the scene and drives the
// frames through Engine; there is no renderer and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Copies the object's whole tree with its components into the scene; references inside the
		/// tree point at the copies, references outside it stay.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values) {
				if (o is Component && !(o is Transform)) {
					Engine.Remap((Component)o, map);
				}
			}
			copy.Enter();
			return map[original];
		}

		public static void Destroy(Object obj)
		{
			if (obj == null) {
				return;
			}
			// Unity delays destruction to the end of the current frame; here the object and its
			// components equal null at once.
			if (obj is GameObject) {
				((GameObject)obj).Remove();
			} else {
				((Component)obj).Remove();
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (type.IsInstanceOfType(c) && !c.destroyed) {
							return c;
						}
					}
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// The host loads one scene only, so there is no later load to survive.
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;

		public string tag { get; set; }
		public int layer { get; set; }
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool enter)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (enter) {
				Engine.objects.Add(this);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Rigidbody2D rigidbody2D
		{
			get { return GetComponent<Rigidbody2D>(); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Sync(this);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects) {
				// Matches the exact name only; Unity also reads a name containing '/' as a path
				// through the hierarchy.
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Finds the class by name in every loaded assembly, the game's own in the global namespace.
		/// </summary>
		public Component AddComponent(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(className) ?? a.GetType("UnityEngine." + className);
				if (t != null && typeof(Component).IsAssignableFrom(t)) {
					return AddComponent(t);
				}
			}
			Debug.LogError("AddComponent: no class named " + className);
			return null;
		}

		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Sync(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}

		/// <summary>
		/// Calls the method on every script of the object that has it, private ones too; a method that
		/// returns IEnumerator is started as a coroutine. Inactive objects get no messages.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) {
				return;
			}
			if (!Engine.Send(components.ToArray(), methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, false);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyFrom(transform);
			copy.transform.SetParent(parent);
			foreach (Component c in components) {
				if (!(c is Transform) && !c.destroyed) {
					Component d = c.Clone();
					d.gameObject = copy;
					copy.components.Add(d);
					map[c] = d;
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform, map);
			}
			return copy;
		}

		// Puts a copied tree into the scene and wakes it.
		internal void Enter()
		{
			Engine.objects.Add(this);
			foreach (Transform child in transform.children) {
				child.gameObject.Enter();
			}
			if (transform.parent == null) {
				Engine.Sync(this);
			}
		}

		internal void Remove()
		{
			if (destroyed) {
				return;
			}
			// Scripts get OnDisable through Sync but never OnDestroy, which Unity sends to each
			// script it destroys.
			destroyed = true;
			Engine.Sync(this);
			Forget();
			if (transform.parent != null) {
				transform.parent.children.Remove(transform);
			}
		}

		void Forget()
		{
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Component c in components) {
				c.destroyed = true;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Forget();
			}
		}

		internal void MakePrefab()
		{
			prefab = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children) {
				child.gameObject.MakePrefab();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public Rigidbody2D rigidbody2D
		{
			get { return GetComponent<Rigidbody2D>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				b.awake = b.live = b.started = false;
			}
			return c;
		}

		internal void Remove()
		{
			MonoBehaviour b = this as MonoBehaviour;
			if (b != null && b.live) {
				b.live = false;
				// As for whole objects, OnDestroy is never sent here.
				Engine.Call(b, "OnDisable");
				Engine.routines.RemoveAll(r => r.owner == b);
			}
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: changing it calls neither OnEnable nor OnDisable, as Unity's
		/// enabled property does, and only stops the per-frame messages in Each.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void StartCoroutine(string methodName)
		{
			if (destroyed) {
				return;
			}
			if (!live) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			MethodInfo m = Engine.Method(GetType(), methodName, null);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return;
			}
			Run(Engine.Invoke(this, m, null) as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}

		internal void Run(IEnumerator body, string methodName)
		{
			if (body == null) {
				return;
			}
			Engine.Routine r = new Engine.Routine { owner = this, name = methodName, body = body };
			if (Engine.Step(r)) {
				Engine.routines.Add(r);
			}
		}
	}

	/// <summary>
	/// The host's side of the engine: loading the scene, prefabs, the frame loop and contacts.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double wakeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		/// <summary>
		/// Empties the scene and starts loading a new one: objects made from here on wake in Load.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) {
					go.Remove();
				}
			}
			routines.Clear();
			Time.Reset();
			Input.Release();
			Input.EndFrame();
			loading = true;
		}

		/// <summary>
		/// Ends loading: Awake and OnEnable run on every active object, in the order they were made.
		/// </summary>
		public static void Load()
		{
			loading = false;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) {
					Sync(go);
				}
			}
		}

		/// <summary>
		/// Takes the object and its children out of the scene: found by nobody, sent nothing, copied by
		/// Instantiate and the pool.
		/// </summary>
		public static T Prefab<T>(T original) where T : Object
		{
			GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
			go.MakePrefab();
			return original;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		public static void Frame()
		{
			Time.Advance();
			bool more = true;
			while (more) {
				more = false;
				foreach (MonoBehaviour b in Behaviours()) {
					// Start runs here even when enabled is false; Unity waits until the script is
					// first enabled.
					if (b.live && !b.started) {
						b.started = more = true;
						Call(b, "Start");
					}
				}
			}
			// Exactly one FixedUpdate per frame while time runs; Unity runs it zero, one or
			// several times a frame to keep a fixed timestep.
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
			}
			Each("Update");
			// OnGUI is called once per frame here; Unity calls it once for each GUI event, several
			// times a frame.
			Each("OnGUI");
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && r.frame < Time.frameCount && Time.now >= r.wakeAt && !Step(r)) {
					routines.Remove(r);
				}
			}
			Input.EndFrame();
		}

		/// <summary>
		/// A's OnTriggerEnter2D with B's collider, when both are active with enabled colliders.
		/// </summary>
		public static bool Trigger(GameObject a, GameObject b)
		{
			if (!Touching(a, b)) {
				return false;
			}
			// Only A receives the message; Unity sends OnTriggerEnter2D to both objects.
			Send(a.components.ToArray(), "OnTriggerEnter2D", b.GetComponent<Collider2D>());
			return true;
		}

		/// <summary>
		/// OnCollisionEnter2D to the scripts both objects had when they met, contact point between them.
		/// </summary>
		public static bool Collide(GameObject a, GameObject b)
		{
			if (!Touching(a, b)) {
				return false;
			}
			Component[] ca = a.components.ToArray(), cb = b.components.ToArray();
			// The contact point is the midpoint of the two positions; Unity takes it from the
			// physics contact.
			ContactPoint2D[] contact = { new ContactPoint2D { point = (a.transform.position + b.transform.position) * 0.5f } };
			Send(ca, "OnCollisionEnter2D", new Collision2D { gameObject = b, contacts = contact });
			Send(cb, "OnCollisionEnter2D", new Collision2D { gameObject = a, contacts = contact });
			return true;
		}

		/// <summary>
		/// Only enabled colliders on active objects are needed here; Unity also needs a Rigidbody2D
		/// on at least one of the two for any contact message.
		/// </summary>
		static bool Touching(GameObject a, GameObject b)
		{
			foreach (GameObject go in new[] { a, b }) {
				Collider2D c = go == null ? null : go.GetComponent<Collider2D>();
				if (c == null || !c.enabled || !go.activeInHierarchy) {
					return false;
				}
			}
			return true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) {
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.live && b.enabled && b.started && !b.destroyed) {
					Call(b, message);
				}
			}
		}

		// Wakes or puts to sleep every script in the tree as its object's state now asks.
		internal static void Sync(GameObject go)
		{
			bool on = !loading && go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) {
					continue;
				}
				if (on && !b.live) {
					if (!b.awake) {
						b.awake = true;
						Call(b, "Awake");
					}
					b.live = true;
					Call(b, "OnEnable");
				} else if (!on && b.live) {
					b.live = false;
					Call(b, "OnDisable");
					routines.RemoveAll(r => r.owner == b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Sync(child.gameObject);
			}
		}

		internal static bool Send(Component[] receivers, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in receivers) {
				MonoBehaviour b = c as MonoBehaviour;
				MethodInfo m = b == null || b.destroyed ? null : Method(c.GetType(), methodName, value);
				if (m != null) {
					received = true;
					b.Run(Invoke(b, m, value) as IEnumerator, methodName);
				}
			}
			return received;
		}

		internal static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m;
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out m)) {
				messages[key] = m = Method(b.GetType(), message, null);
			}
			if (m != null) {
				Invoke(b, m, null);
			}
		}

		// A one-parameter method that takes the value, else one with no parameters.
		internal static MethodInfo Method(Type type, string name, object value)
		{
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) {
						continue;
					}
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value)) {
						return m;
					}
					if (p.Length == 0 && none == null) {
						none = m;
					}
				}
			}
			return none;
		}

		internal static object Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static bool Step(Routine r)
		{
			try {
				if (!r.body.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Debug.LogError(e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeAt = Time.now + (wait == null ? 0 : wait.seconds);
			r.frame = Time.frameCount;
			return true;
		}

		// Points the copied script's references to objects of the copied tree at their copies.
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						f.SetValue(c, null);
					} else if (v is Object && map.ContainsKey((Object)v)) {
						f.SetValue(c, map[(Object)v]);
					} else if (v is Array) {
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) {
							Object o = a.GetValue(i) as Object;
							if ((object)o != null && map.ContainsKey(o)) {
								a.SetValue(map[o], i);
							}
						}
						f.SetValue(c, a);
					}
				}
			}
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Vector3 euler;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position is the parent's position plus the local offset; unlike Unity, the
			// parent's rotation and scale are not applied.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			// Returned as set and not combined with the parent's; Unity derives world angles from
			// the rotation, so its values come back in the range 0 to 360.
			get { return euler; }
			set { euler = value; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = euler }; }
			set { euler = value.eulerAngles; }
		}

		/// <summary>
		/// Keeps the world position; the object wakes or sleeps with its new parent.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParent(value);
				position = world;
				Engine.Sync(gameObject);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		internal Vector3 lossyScale
		{
			get {
				Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Rotate(Vector3 eulers)
		{
			// Adds the angles component by component; Unity composes the rotations, which differs
			// from this sum once more than one axis turns.
			euler += eulers;
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add(this);
			}
		}

		internal void CopyFrom(Transform other)
		{
			local = other.local;
			euler = other.euler;
			localScale = other.localScale;
		}
	}
}
