// Stand-in for the Unity engine: the frame loop (Engine), the life cycle of scripts, coroutines, Invoke timers,
// deferred destroys, Instantiate's cloning, and Time. Engine is this stand-in's own API for host/ and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scene as Unity's player loop does. One frame (Step): Start for scripts not yet
	/// started, FixedUpdate at fixed steps, Update, coroutines, Invoke timers, LateUpdate, coroutines
	/// waiting for the end of the frame, then pending destroys; after Application.Quit, OnApplicationQuit.
	/// </summary>
	public static class Engine
	{
		static bool inStep;
		static bool quitHandled;

		/// <summary>Every exception a script threw (logged and swallowed, as Unity does); cleared by Reset.</summary>
		public static readonly List<Exception> LoggedExceptions = new List<Exception>();

		/// <summary>True once Application.Quit() has been handled by a frame.</summary>
		public static bool HasQuit { get { return quitHandled; } }

		/// <summary>Runs one frame that advances game time by deltaTime seconds (times Time.timeScale).</summary>
		public static void Step(float deltaTime = 1f / 30f)
		{
			if (inStep) throw new InvalidOperationException("Engine.Step called from inside a frame.");
			inStep = true;
			try
			{
				Time.BeginFrame(deltaTime);
				Input.BeginFrame();
				Scene.RunStarts();
				while (Time.NextFixedStep())
				{
					Scene.RunMessage("FixedUpdate");
				}
				Time.EndFixedSteps();
				Physics.Simulate();
				Scene.RunMessage("Update");
				Scene.TickCoroutines(false);
				Scene.TickInvokes();
				Scene.RunMessage("LateUpdate");
				Scene.TickCoroutines(true);
				Scene.ProcessDestroys();
				if (Application.s_quitRequested && !quitHandled)
				{
					quitHandled = true;
					foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
						if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Scene.Call(mb, "OnApplicationQuit");
				}
			}
			finally
			{
				inStep = false;
			}
		}

		/// <summary>The app goes to the background (true) or comes back: OnApplicationPause to every active script.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Scene.Call(mb, "OnApplicationPause", true, paused);
		}

		/// <summary>
		/// Runs frames paced to the wall clock (Application.targetFrameRate, else 30 a second) until
		/// Application.Quit() or until the given seconds have passed. Each frame's deltaTime is the
		/// wall time since the previous frame. beforeFrame, if given, runs before each frame.
		/// </summary>
		public static void Run(double seconds, Action beforeFrame = null)
		{
			Stopwatch sw = Stopwatch.StartNew();
			double last = double.NaN;
			while (!quitHandled && sw.Elapsed.TotalSeconds < seconds)
			{
				double interval = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
				double start = sw.Elapsed.TotalSeconds;
				if (double.IsNaN(last)) last = start - interval;
				double dt = Math.Min(start - last, 1.0 / 3.0);
				last = start;
				if (beforeFrame != null) beforeFrame();
				Step((float)dt);
				double wait = start + interval - sw.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
		}

		/// <summary>
		/// Destroys every object at once (OnDisable, OnDestroy), drops pending coroutines, timers and
		/// destroys, and resets Time, Input, PlayerPrefs (memory and file) and the quit flag.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects.ToArray())
				if (!go.m_destroyed && (object)go.transform.m_parent == null) Scene.DestroyNow(go);
			foreach (GameObject go in Scene.objects.ToArray()) Scene.DestroyNow(go);
			Scene.objects.Clear();
			Scene.behaviours.Clear();
			Scene.coroutines.Clear();
			Scene.invokes.Clear();
			Scene.destroys.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Physics.Reset();
			Application.s_quitRequested = false;
			quitHandled = false;
			LoggedExceptions.Clear();
		}
	}

	public static class Time
	{
		static float s_time, s_deltaTime, s_realtime, s_sinceLevel, s_fixedTime, s_timeScale = 1f;
		static int s_frameCount;
		static bool s_inFixed;
		const float FixedStep = 0.02f;

		/// <summary>Game time of this frame (of the fixed step, inside FixedUpdate).</summary>
		public static float time { get { return s_inFixed ? s_fixedTime : s_time; } }
		/// <summary>Seconds of game time this frame took (the fixed step, inside FixedUpdate).</summary>
		public static float deltaTime { get { return s_inFixed ? FixedStep : s_deltaTime; } }
		/// <summary>Unscaled seconds since the start, advanced by each frame's deltaTime.</summary>
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static float fixedDeltaTime { get { return FixedStep; } }
		public static int frameCount { get { return s_frameCount; } }
		public static float timeSinceLevelLoad { get { return s_sinceLevel; } }

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame(float unscaledDelta)
		{
			if (unscaledDelta < 0f) unscaledDelta = 0f;
			s_frameCount++;
			s_deltaTime = unscaledDelta * s_timeScale;
			s_time += s_deltaTime;
			s_sinceLevel += s_deltaTime;
			s_realtime += unscaledDelta;
		}

		/// <summary>Enters the next fixed step if one is due by this frame's time.</summary>
		internal static bool NextFixedStep()
		{
			if (s_fixedTime + FixedStep > s_time + 1e-6f) return false;
			s_fixedTime += FixedStep;
			s_inFixed = true;
			return true;
		}

		internal static void EndFixedSteps()
		{
			s_inFixed = false;
		}

		internal static void Reset()
		{
			s_time = s_deltaTime = s_realtime = s_sinceLevel = s_fixedTime = 0f;
			s_timeScale = 1f;
			s_frameCount = 0;
			s_inFixed = false;
		}
	}

	/// <summary>A running coroutine; yield it to wait until it has finished.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		/// <summary>Runs the routine up to its next yield (into nested routines as they come).</summary>
		internal void Advance()
		{
			while (!done)
			{
				if (owner.m_destroyed)
				{
					done = true;
					break;
				}
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Scene.LogException(e);
					done = true;
					break;
				}
				if (done) break;
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object cur = top.Current;
				IEnumerator nested = cur as IEnumerator;
				if (nested != null)
				{
					stack.Push(nested);
					continue;
				}
				wait = cur;
				waitFrame = Time.frameCount;
				WaitForSeconds ws = cur as WaitForSeconds;
				if (ws != null) waitUntil = Time.time + ws.m_Seconds;
				break;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= waitFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= waitUntil;
			WWW www = wait as WWW;
			if (www != null) return www.isDone;
			Coroutine co = wait as Coroutine;
			if (co != null) return co.done;
			return true;
		}
	}

	/// <summary>Yielded from a coroutine: resumes once that many seconds of game time have passed.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Yielded from a coroutine: resumes at the end of the current frame.</summary>
	public sealed class WaitForEndOfFrame
	{
	}

	/// <summary>The scene's state and the life-cycle machinery behind the public types.</summary>
	internal static class Scene
	{
		internal struct PendingDestroy
		{
			internal Object target;
			internal float time;
		}

		internal sealed class InvokeTimer
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float due;
			internal int frame;
			internal bool finished;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		internal static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();

		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>
		/// The script method of that name, any access level, declared on the type or a base script
		/// class: without withArg, one with no parameters; with it, one with a single parameter
		/// (else one with none).
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			lock (methodCache)
			{
				MethodInfo found;
				if (methodCache.TryGetValue(key, out found)) return found;
				MethodInfo none = null, one = null;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(flags))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters().Length;
						if (n == 0 && none == null) none = m;
						if (n == 1 && one == null) one = m;
					}
				}
				found = withArg ? (one ?? none) : none;
				methodCache[key] = found;
				return found;
			}
		}

		/// <summary>
		/// Calls the named message on the script if it has it (a returned IEnumerator runs as a
		/// coroutine); an exception is logged. False when the script has no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour mb, string name)
		{
			return Call(mb, name, false, null);
		}

		/// <summary>As Call; withArg passes value to a one-parameter method (else one without parameters is called).</summary>
		internal static bool Call(MonoBehaviour mb, string name, bool withArg, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				LogException(e);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			Engine.LoggedExceptions.Add(e);
			Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Awake (first time) and OnEnable, for a script whose object is active.</summary>
		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.m_destroyed) return;
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
			if (mb.m_enabled && !mb.m_enableCalled)
			{
				mb.m_enableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb.m_enableCalled)
			{
				mb.m_enableCalled = false;
				Call(mb, "OnDisable");
			}
			if (stopCoroutines) StopCoroutines(mb);
		}

		/// <summary>After Behaviour.enabled changed.</summary>
		internal static void RefreshEnabled(MonoBehaviour mb)
		{
			if (!mb.m_gameObject.activeInHierarchy) return;
			if (mb.m_enabled) Activate(mb);
			else Disable(mb, false);
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.m_children.ToArray())
				CollectTree(child.m_gameObject, into);
		}

		static List<MonoBehaviour> BehavioursOf(List<GameObject> gos)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in gos)
				foreach (Component c in g.m_components)
					if (c is MonoBehaviour mb && !mb.m_destroyed) list.Add(mb);
			return list;
		}

		/// <summary>The object became active in the hierarchy: wake and enable its active scripts.</summary>
		internal static void ActivateTree(GameObject go)
		{
			List<GameObject> gos = new List<GameObject>();
			CollectTree(go, gos);
			foreach (MonoBehaviour mb in BehavioursOf(gos))
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Activate(mb);
		}

		/// <summary>The object became inactive in the hierarchy: OnDisable, and its coroutines stop.</summary>
		internal static void DeactivateTree(GameObject go)
		{
			List<GameObject> gos = new List<GameObject>();
			CollectTree(go, gos);
			foreach (MonoBehaviour mb in BehavioursOf(gos))
				Disable(mb, true);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					Disable(mb, true);
					if (mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy");
					behaviours.Remove(mb);
				}
				c.m_destroyed = true;
				if ((object)c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> gos = new List<GameObject>();
			CollectTree(go, gos);
			List<MonoBehaviour> mbs = BehavioursOf(gos);
			foreach (MonoBehaviour mb in mbs)
				if (!mb.m_destroyed) Disable(mb, true);
			foreach (MonoBehaviour mb in mbs)
				if (!mb.m_destroyed && mb.m_awoken) Call(mb, "OnDestroy");
			Transform t = go.transform;
			if ((object)t.m_parent != null) t.m_parent.m_children.Remove(t);
			foreach (GameObject g in gos)
			{
				g.m_destroyed = true;
				foreach (Component c in g.m_components) c.m_destroyed = true;
			}
			foreach (MonoBehaviour mb in mbs) StopCoroutines(mb);
			objects.RemoveAll(o => o.m_destroyed);
			behaviours.RemoveAll(b => b.m_destroyed);
		}

		internal static void ProcessDestroys()
		{
			PendingDestroy[] due = destroys.FindAll(d => d.time <= Time.time).ToArray();
			destroys.RemoveAll(d => d.time <= Time.time);
			foreach (PendingDestroy d in due) DestroyNow(d.target);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (mb.m_destroyed || (object)mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(mb, routine, methodName);
			coroutines.Add(co);
			co.Advance();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, mb)) c.done = true;
		}

		internal static void TickCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.m_destroyed || !co.owner.m_gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				if (co.Ready(endOfFrame)) Resume(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Advances the coroutine; when it finishes, the ones that yielded it go on at once.</summary>
		static void Resume(Coroutine co)
		{
			co.Advance();
			if (!co.done) return;
			foreach (Coroutine waiting in coroutines.ToArray())
			{
				if (!waiting.done && ReferenceEquals(waiting.wait, co) && Time.frameCount > waiting.waitFrame) Resume(waiting);
			}
		}

		internal static void TickInvokes()
		{
			foreach (InvokeTimer t in invokes.ToArray())
			{
				if (t.finished) continue;
				if (t.owner.m_destroyed)
				{
					t.finished = true;
					continue;
				}
				if (Time.time >= t.due && Time.frameCount > t.frame)
				{
					t.finished = true;
					if (!Call(t.owner, t.methodName))
						Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.methodName + " couldn't be called.");
				}
			}
			invokes.RemoveAll(t => t.finished);
		}

		/// <summary>Start, before the first Update, for every active and enabled script not yet started.</summary>
		internal static void RunStarts()
		{
			for (int pass = 0; pass < 16; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.m_destroyed || !mb.m_enableCalled || mb.m_started) continue;
					mb.m_started = true;
					any = true;
					Call(mb, "Start");
				}
				if (!any) break;
			}
		}

		/// <summary>Sends a per-frame message to every started, active and enabled script.</summary>
		internal static void RunMessage(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_enableCalled || !mb.m_started) continue;
				Call(mb, name);
			}
		}
	}

#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] decide what Instantiate copies, as in Unity.
	/// <summary>Instantiate: copies a GameObject hierarchy as Unity does through serialization.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			GameObject srcGo = original as GameObject;
			if ((object)srcGo == null && original is Component comp) srcGo = comp.m_gameObject;
			if ((object)srcGo == null)
			{
				Object copy = original.CloneAsset();
				copy.m_destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneStructure(srcGo, null, map, pairs);
			root.name = srcGo.name + "(Clone)";
			Transform rt = root.transform;
			rt.localPosition = placed ? position : srcGo.transform.position;
			rt.localRotation = placed ? rotation : srcGo.transform.rotation;
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				CopyFields(p.Key, p.Value, map);
				p.Value.OnCloned();
			}
			if (root.activeInHierarchy) Scene.ActivateTree(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneStructure(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.m_activeSelf = src.m_activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.hideFlags = src.hideFlags;
			dst.transform.CopyLocalFrom(src.transform, parent);
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_components.ToArray())
			{
				if (c.m_destroyed || c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = dst;
				dst.m_components.Add(n);
				if (n is MonoBehaviour mb) Scene.behaviours.Add(mb);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.m_children.ToArray())
				CloneStructure(child.m_gameObject, dst.transform, map, pairs);
			return dst;
		}

		const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// Engine components copy their whole state. Scripts copy what Unity serializes: public (or
		/// [SerializeField]) fields that are not readonly or [NonSerialized], of serializable types;
		/// other fields keep the values the constructor gave them.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).m_enabled = sb.m_enabled;
			bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(InstanceFields))
				{
					if (engineType)
					{
						if (!f.IsInitOnly) f.SetValue(dst, f.GetValue(src));
						continue;
					}
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!Serializable(f.FieldType, 0)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
		}

		static bool Serializable(Type t, int depth)
		{
			if (depth > 7) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
			if (t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t)) return true;
			return false;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if ((object)uo != null)
			{
				object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			Array arr = v as Array;
			if (arr != null)
			{
				Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return na;
			}
			IList list = v as IList;
			if (list != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in list) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (depth > 7) return null;
			object n;
			try
			{
				n = Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			}
			for (Type ct = t; ct != null && ct != typeof(object); ct = ct.BaseType)
			{
				foreach (FieldInfo f in ct.GetFields(InstanceFields))
				{
					if (!f.IsPublic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!Serializable(f.FieldType, depth + 1)) continue;
					f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				}
			}
			return n;
		}
	}
}
