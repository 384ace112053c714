// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Coroutine) and its player loop, which the engine runs itself: Engine.Step(deltaTime) plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object o) => ReferenceEquals(this, o);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Carried out at the end of the frame, as in the engine.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				Engine.destroyQueue.Add(obj);
		}

		/// <summary>
		/// Only a GameObject can be passed here, and a component throws InvalidCastException. Unity
		/// instead clones the component's whole object and returns the matching component of the
		/// copy.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

		/// <summary>Returns an array of the element type asked for, from active objects only.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				found.AddRange(go.components.Where(type.IsInstanceOfType));
			}
			var result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			Attach(transform = new Transform());
			Engine.objects.Add(this);
			foreach (Type type in components)
				AddComponent(type);
		}

		public Transform transform { get; private set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.Activation(this, !was);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds what RequireComponent names first; a RectTransform becomes the object's transform.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type required in r.types.Where(t => GetComponent(t) == null))
					AddComponent(required);
			var c = (Component)Activator.CreateInstance(type);
			if (c is Transform t)
			{
				t.localPosition = transform.localPosition;
				t.localRotation = transform.localRotation;
				t.localScale = transform.localScale;
				t.children.AddRange(transform.children);
				t.children.ForEach(child => child.parentTransform = t);
				if ((t.parentTransform = transform.parentTransform) != null)
					t.parentTransform.children[t.parentTransform.children.IndexOf(transform)] = t;
				transform.destroyed = true;
				t.gameObject = this;
				return components[0] = transform = t;
			}
			Attach(c);
			if (activeInHierarchy)
				Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

		/// <summary>Own object first, then the children depth first; inactive ones only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
				found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return found.ToArray();
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object, with or without the value.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// If no behaviour has the method, nothing happens here. Unity's default
			// RequireReceiver option logs an error instead.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		/// <summary>Runs OnEnable or OnDisable when the object is active.</summary>
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal int frame;
		internal float time;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The coroutine starts and runs to its first yield even on an inactive object. Unity
			// refuses with an error in that case.
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)Engine.Call(this, methodName));
			c.methodName = methodName;
			return c;
		}

		/// <summary>Stops the coroutines started by this name.</summary>
		public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);

		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		/// <summary>A repeatRate of 0 calls the method once.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, repeatRate = repeatRate });

		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
	}

	/// <summary>The engine's player loop, which a caller drives one frame at a time.</summary>
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
			internal float repeatRate;
		}

		const float Epsilon = 1e-4f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static int frame;

		/// <summary>One frame: Start, Update, due coroutines, due invokes, then this frame's Destroy calls.</summary>
		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour));
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Live(b)))
			{
				b.started = true;
				// An IEnumerator Start is called, but the enumerator it returns is dropped, so
				// none of its body runs. Unity runs such a Start as a coroutine.
				Call(b, "Start");
			}
			// Only Start and Update are sent each frame. Unity also calls FixedUpdate, LateUpdate
			// and OnGUI, which are never called here.
			foreach (MonoBehaviour b in behaviours.Where(Live))
				Call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && frame >= c.frame && Time.time >= c.time - Epsilon)
					Advance(c);
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.time - Epsilon)
					continue;
				if (i.repeatRate > 0)
					i.time += i.repeatRate;
				else
					invokes.Remove(i);
				Call(i.owner, i.method);
			}
			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject go)
					DestroyObject(go);
				else if (o is Component c && !(c is Transform))
					DestroyComponent(c, c.gameObject.activeInHierarchy);
			}
			destroyQueue.Clear();
		}

		static bool Live(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

		/// <summary>Calls a method as the engine does, private ones included, with as many of args as it takes.</summary>
		internal static object Call(Object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != typeof(Object); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args.Length);
				if (m != null)
					return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Take(m.GetParameters().Length).ToArray(), null);
			}
			return null;
		}

		internal static void Awaken(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled)
				Call(c, "OnEnable");
		}

		/// <summary>An object became active or inactive in the hierarchy, with each active child.</summary>
		internal static void Activation(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToList())
			{
				if (on)
					Awaken(c);
				else if (c is Behaviour b && b.enabled)
				{
					coroutines.RemoveAll(r => r.owner == c);
					Call(c, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Activation(child.gameObject, on);
		}

		internal static void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			c.frame = frame + 1;
			// Any yielded value other than WaitForSeconds resumes on the next frame, including a
			// nested IEnumerator or Coroutine. Unity waits for a nested coroutine to finish.
			c.time = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		static void DestroyObject(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToList())
				DestroyObject(child.gameObject);
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToList())
				DestroyComponent(c, active);
			go.transform.parent?.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed)
				return;
			if (active && c is Behaviour b && b.enabled)
				Call(c, "OnDisable");
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
			if (!(c is Transform))
				c.gameObject.components.Remove(c);
		}

		/// <summary>
		/// Copies an object with its children and components. Serialized fields are copied, references into the
		/// original point into the copy, and events start with no listeners, as run-time listeners are not copied.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (copy.activeInHierarchy)
				Activation(copy, true);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.active = false;
			if (source.transform is RectTransform)
				copy.AddComponent<RectTransform>();
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				Transform childCopy = CloneTree(child.gameObject, map).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			copy.active = source.active;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).isEnabled = b.isEnabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Events.UnityEventBase)
				return Activator.CreateInstance(value.GetType());
			// Only arrays are copied. A List or plain class field is shared by the original and
			// the clone, whereas Unity gives the clone its own copy of serialized lists and
			// serializable class fields.
			if (!(value is Array array))
				return value;
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}
	}
}
