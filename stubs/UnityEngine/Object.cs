// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject) as the game's scripts use it. No renderer; the life cycle runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum HideFlags
	{
		HideAndDontSave = 13,
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	/// <summary>Adds the named component types first whenever this component is added.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	/// <summary>A private field that Instantiate copies as it copies public ones.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// Base of everything the engine owns. A destroyed object compares equal to null and converts to
	/// false, as in Unity.
	/// </summary>
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null && (object)c.m_gameObject != null) return c.m_gameObject.name;
				return m_name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && (object)c.m_gameObject != null) c.m_gameObject.name = value;
				else m_name = value;
			}
		}

		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys the object at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Scene.destroys.Add(new Scene.PendingDestroy { target = obj, time = Time.time + t });
		}

		public static void DestroyImmediate(Object obj)
		{
			Scene.DestroyNow(obj);
		}

		/// <summary>
		/// Clones a GameObject with its children and components (or, for a component, the GameObject
		/// it sits on, returning the matching component of the clone). Fields are copied as Unity
		/// serializes them; references inside the cloned hierarchy point into the clone.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, true, position, rotation);
		}

		/// <summary>Every live object of the type on an active GameObject; the array is of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
					continue;
				}
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		/// <summary>Copy of a non-scene object (material, texture, ...) for Instantiate.</summary>
		internal virtual Object CloneAsset()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		readonly Transform m_transform;
		string m_tag = "Untagged";
		int m_layer;

		/// <summary>A new, active GameObject at the scene's root.</summary>
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public int layer
		{
			get { return m_layer; }
			set { m_layer = value; }
		}

		public string tag
		{
			get { return m_tag; }
			set { m_tag = value ?? "Untagged"; }
		}

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf) return false;
				return true;
			}
		}

		/// <summary>Unity 4's old flag: whether the object is active in the scene.</summary>
		public bool active { get { return activeInHierarchy; } }

		/// <summary>
		/// Activating calls Awake (the first time) and OnEnable on the scripts that become active;
		/// deactivating calls OnDisable and stops their coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (was != now)
			{
				if (now) Scene.ActivateTree(this);
				else Scene.DeactivateTree(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds the component (and first any that its RequireComponent attributes name). On an active
		/// object a script gets Awake and OnEnable at once; Start comes before its first Update.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				Scene.behaviours.Add(mb);
				if (activeInHierarchy) Scene.Activate(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>The first component whose class has that name.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				if (c.m_destroyed) continue;
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
					if (t.Name == type || t.FullName == type) return c;
			}
			return null;
		}

		internal T[] GetComponentsOnSelf<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		/// <summary>This object's and its active descendants' components of the type, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			CollectInChildren(this, list, false);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> list, bool firstOnly)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
			{
				if (!c.m_destroyed && c is T t)
				{
					list.Add(t);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				CollectInChildren(child.m_gameObject, list, firstOnly);
				if (firstOnly && list.Count > 0) return;
			}
		}

		/// <summary>The first component of the type on this object or an active descendant.</summary>
		public T GetComponentInChildren<T>()
		{
			List<T> list = new List<T>();
			CollectInChildren(this, list, true);
			return list.Count > 0 ? list[0] : default(T);
		}

		/// <summary>Calls the named method (no parameters) on every script of this active object.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, false, null, options);
		}

		/// <summary>
		/// Calls the named method on every script of this active object: one with a parameter gets
		/// value, else one without parameters is called.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(methodName, true, value, options);
		}

		void Send(string methodName, bool withArg, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_destroyed) continue;
					if (Scene.Call(mb, methodName, withArg, value)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Finds an active object by name. A name with '/' is a path: "/A/B" starts at a root named A,
		/// "A/B" at any object named A.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (go.m_destroyed || go.name != first) continue;
				if (rooted && (object)go.m_transform.m_parent != null) continue;
				Transform t = rest == null ? go.m_transform : go.m_transform.Find(rest);
				if ((object)t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Scene.objects.ToArray())
				if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Scene.objects.ToArray())
				if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return (object)m_gameObject == null ? null : m_gameObject.transform; } }

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		/// <summary>Unity 4's old flag: whether the GameObject is active in the scene.</summary>
		public bool active { get { return m_gameObject.active; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponentsOnSelf<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }

		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, options);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>Hook for engine components whose state must not be shared with a clone.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		/// <summary>Enabling or disabling a script on an active object calls OnEnable / OnDisable.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null && !mb.m_destroyed && (object)mb.m_gameObject != null) Scene.RefreshEnabled(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_enableCalled;

		/// <summary>Runs the routine up to its first yield now, then on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scene.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		/// <summary>Starts the named method as a coroutine; StopCoroutine(methodName) can stop it.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Scene.FindMethod(GetType(), methodName, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Scene.LogException(e.InnerException ?? e);
				return null;
			}
			return Scene.StartCoroutine(this, routine, methodName);
		}

		/// <summary>Stops the coroutines of this script that were started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Scene.coroutines)
				if (c.owner == (object)this && c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			Scene.StopCoroutines(this);
		}

		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Scene.invokes.Add(new Scene.InvokeTimer { owner = this, methodName = methodName, due = Time.time + time, frame = Time.frameCount });
		}
	}

	public class ScriptableObject : Object
	{
	}
}
