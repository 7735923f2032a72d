// Stand-in for the Unity engine (UnityEngine): objects, components and the scene they live in.
// Not Unity: only the members the game calls, with just enough behaviour to run its code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the bare name; Unity's ToString adds the object's type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject or a Component can be copied here: any other Object fails this
			// cast and throws, whereas Unity copies such objects too.
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = go.Clone(null);
			return original is GameObject ? clone : clone.components[go.components.IndexOf((Component)original)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
			// The rotation argument is ignored, since transforms here hold no rotation; Unity sets
			// it on the copy.
			go.transform.position = position;
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj)
		{
			// Destruction takes effect at once, with OnDisable and OnDestroy called inside this
			// call, whereas Unity delays it to the end of the current frame.
			if (obj is null || obj.destroyed)
				return;
			if (obj is GameObject go)
				go.DestroyObject();
			else if (obj is Component c)
				c.gameObject.RemoveComponent(c);
			else
				obj.destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		/// <summary>A component's name is its GameObject's.</summary>
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && awoken)
					Call(value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool awoken, started;

		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string method, Type[] parameters)
		{
			if (!methods.TryGetValue((type, method), out MethodInfo info))
			{
				for (Type t = type; info == null && t != null && t != typeof(Behaviour); t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				methods[(type, method)] = info;
			}
			return info;
		}

		/// <summary>Calls a message method (Awake, Start, Update...) if the component declares it.</summary>
		internal void Call(string method, params object[] args)
		{
			MethodInfo info = Find(GetType(), method, Type.GetTypeArray(args));
			if (info == null)
				return;
			try
			{
				object result = info.Invoke(this, args);
				if (result is IEnumerator routine && this is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			// The first step runs even when the object is inactive; Unity refuses to start a
			// coroutine on an inactive object and logs an error.
			if (!coroutine.done)
				Scene.coroutines.Add(coroutine);
			return coroutine;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool activeSelfValue = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				Wake(c);
			return c;
		}

		private static void Wake(Component c)
		{
			if (c is Behaviour b && !b.awoken)
			{
				b.awoken = true;
				b.Call("Awake");
				if (b.enabled && !b.destroyed)
					b.Call("OnEnable");
			}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			return Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Hierarchy())
					yield return g;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (wasActive == activeInHierarchy)
				return;
			foreach (GameObject g in Hierarchy().Where(g => g.activeSelf).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				{
					if (value && !b.awoken)
						Wake(b);
					else if (b.awoken && b.enabled)
						b.Call(value ? "OnEnable" : "OnDisable");
				}
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b && b.awoken && b.enabled && activeInHierarchy)
				b.Call("OnDisable");
			if (c is Behaviour d && d.awoken)
				d.Call("OnDestroy");
			c.destroyed = true;
			components.Remove(c);
		}

		internal void DestroyObject()
		{
			foreach (GameObject g in Hierarchy().Reverse().ToList())
			{
				foreach (Component c in g.components.Skip(1).ToList())
					g.RemoveComponent(c);
				g.destroyed = true;
				Scene.objects.Remove(g);
			}
			transform.SetParent(null);
		}

		/// <summary>Copies this object, its components and its children; references inside the copied hierarchy point at the copies.</summary>
		internal GameObject Clone(Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneInto(parent, map, true);
			foreach (Object o in map.Values.ToList())
				if (o is Component c && !(c is Transform))
					Remap(c, map);
			if (clone.activeInHierarchy)
				foreach (GameObject g in clone.Hierarchy().Where(g => g.activeInHierarchy).ToList())
					foreach (Component c in g.components.ToList())
						Wake(c);
			return clone;
		}

		private GameObject CloneInto(Transform parent, Dictionary<Object, Object> map, bool root)
		{
			GameObject clone = new GameObject(root ? name + "(Clone)" : name);
			clone.activeSelfValue = activeSelfValue;
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.SetParent(parent);
			foreach (Component c in components.Skip(1))
			{
				Component copy = c.Copy();
				copy.gameObject = clone;
				if (copy is Behaviour b)
					b.awoken = b.started = false;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CloneInto(clone.transform, map, false);
			return clone;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(c, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
								copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
				}
		}
	}

	internal static class CloneHelper
	{
		/// <summary>A new component of the type: an engine component's state and a script's public fields are copied, a script's other fields keep their initial values.</summary>
		internal static Component Copy(this Component c)
		{
			Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || !typeof(MonoBehaviour).IsAssignableFrom(t))
						f.SetValue(copy, f.GetValue(c));
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentValue;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent)
		{
			parentValue?.children.Remove(this);
			parentValue = newParent;
			newParent?.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale
		{
			// Scale and world position are built from the parents' positions and scales only; the
			// rotation Unity applies along the chain plays no part here.
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition); }
			set
			{
				if (parentValue == null)
				{
					localPosition = value;
					return;
				}
				Vector3 scale = parentValue.lossyScale, offset = value - parentValue.position;
				localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
			}
		}

		private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation) { position = position + translation; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators advanced once a frame.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private float waitUntil = float.MinValue;
		private Coroutine waitFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Step()
		{
			if (Time.time < waitUntil || (waitFor != null && !waitFor.done))
				return;
			waitFor = null;
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait)
					waitUntil = Time.time + wait.seconds;
				else if (current is Coroutine other)
					waitFor = other;
				return;
			}
			done = true;
		}
	}

	/// <summary>
	/// Not a Unity type: the stand-in's scene and player loop. The host calls RunFrame once per frame.
	/// </summary>
	public static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static IEnumerable<GameObject> RootObjects
		{
			get { return objects.Where(g => g.transform.parent == null).ToList(); }
		}

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate and OnGUI of active components.</summary>
		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Each("Start", b => !b.started, b => b.started = true);
			// FixedUpdate runs exactly once per frame whatever deltaTime is, whereas Unity runs it
			// as often as the fixed timestep fits into the elapsed time, which can be zero or
			// several times.
			Each("FixedUpdate", b => true, null);
			Each("Update", b => true, null);
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.owner.gameObject != null && c.owner.gameObject.activeInHierarchy && !c.owner.destroyed)
					c.Step();
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			Each("LateUpdate", b => true, null);
			GUI.BeginPass();
			// OnGUI runs once per frame here; Unity calls it at least twice a frame, for layout
			// and repaint, and again for each input event.
			Each("OnGUI", b => true, b => GUI.BeginGUI());
		}

		private static void Each(string method, Func<Behaviour, bool> filter, Action<Behaviour> before)
		{
			foreach (GameObject g in objects.ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
					if (!b.destroyed && b.awoken && b.enabled && g.activeInHierarchy && filter(b))
					{
						if (method != "Start" && !b.started)
							continue;
						before?.Invoke(b);
						b.Call(method);
					}
		}

		/// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause.</summary>
		public static void ApplicationPause(bool paused) { Send("OnApplicationPause", paused); }

		/// <summary>The application quits: OnApplicationQuit. The objects stay until the scene is cleared.</summary>
		public static void ApplicationQuit() { Send("OnApplicationQuit"); }

		/// <summary>Sends an application message to every awake component of the active objects.</summary>
		private static void Send(string method, params object[] args)
		{
			foreach (GameObject g in objects.ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
					if (!b.destroyed && b.awoken && g.activeInHierarchy)
						b.Call(method, args);
		}

		/// <summary>Destroys every object and stops every coroutine (a new scene).</summary>
		public static void Clear()
		{
			foreach (GameObject g in RootObjects)
				Object.Destroy(g);
			objects.Clear();
			coroutines.Clear();
		}
	}
}
