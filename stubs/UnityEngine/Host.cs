// Stand-in for the Unity player's side of the engine: the HOST API that the host program and tests call
// (Reset, Frame, Run, RegisterPrefab, CreatePrefab, input feeding, QualityLevel), plus the engine's bookkeeping
// (object list, messages by name, coroutines, Invoke, deferred Destroy, Instantiate's cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class PendingInvoke
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly float due;

			internal PendingInvoke(MonoBehaviour owner, string method, float due)
			{
				this.owner = owner;
				this.method = method;
				this.due = due;
			}
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		private static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		private static int frame;
		private static int qualityLevel = 3;

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.engineDestroyed = true;
				foreach (Component c in go.components)
				{
					c.engineDestroyed = true;
				}
			}
			objects.Clear();
			pendingDestroy.Clear();
			delayedDestroy.Clear();
			prefabs.Clear();
			routines.Clear();
			invokes.Clear();
			frame = 0;
			Time.delta = 0f;
			Time.now = 0f;
			Time.real = 0f;
			Time.unscaled = 0f;
			Time.scale = 1f;
			Input.Clear();
			GUILayout.typed = null;
			GUILayout.pressed.Clear();
			AndroidJavaObject.Clear();
			// Random's source is reseeded with 0 on each Reset, unlike Unity, which has no such
			// reset and seeds its generator differently each launch.
			Random.source = new System.Random(0);
			qualityLevel = 3;
			global::ToolkitHost.Reset();
		}

		public static void Frame(float deltaTime = 1f / 30f)
		{
			frame++;
			Time.real += deltaTime;
			Time.unscaled = deltaTime;
			Time.delta = deltaTime * Time.scale;
			Time.now += Time.delta;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.engineEnabled && mb.engineAwoken && !mb.engineStarted && Runs(mb))
				{
					mb.engineStarted = true;
					Send(mb, "Start", null, false);
				}
			}
			foreach (GameObject go in objects.ToArray())
			{
				// Each Rigidbody is moved once per frame by the scaled frame time, and no
				// FixedUpdate is sent, while Unity steps physics on its own fixed timestep, zero
				// or more times a frame.
				Rigidbody body = go.Live ? go.GetComponent<Rigidbody>() : null;
				if ((object)body != null)
				{
					body.Move(Time.delta);
				}
			}
			// Only Start, Update and OnGUI are sent each frame, and OnGUI only once, while Unity
			// also sends LateUpdate and FixedUpdate and calls OnGUI once per GUI event, at least
			// for layout and repaint.
			Broadcast("Update");
			foreach (PendingInvoke pending in invokes.ToArray())
			{
				if (pending.due <= Time.now)
				{
					invokes.Remove(pending);
					if (Alive(pending.owner) && pending.owner.gameObject.Live)
					{
						Send(pending.owner, pending.method, null, false);
					}
				}
			}
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.done && c.yieldFrame < frame && !(c.waitingOn is WaitForEndOfFrame) && !(c.waitingOn is Coroutine))
				{
					WaitForSeconds seconds = c.waitingOn as WaitForSeconds;
					WWW www = c.waitingOn as WWW;
					if (www != null)
					{
						www.Wait();
					}
					if (seconds == null || Time.now >= c.resumeTime)
					{
						Step(c);
					}
				}
			}
			Broadcast("OnGUI");
			GUILayout.EndGUI();
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.done && c.waitingOn is WaitForEndOfFrame)
				{
					Step(c);
				}
			}
			foreach (KeyValuePair<Object, float> delayed in delayedDestroy.ToArray())
			{
				if (delayed.Value <= Time.now)
				{
					delayedDestroy.Remove(delayed);
					Object.Destroy(delayed.Key);
				}
			}
			while (pendingDestroy.Count > 0)
			{
				Object[] doomed = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in doomed)
				{
					DestroyNow(o);
				}
			}
			Input.EndFrame();
		}

		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			int frames = (int)Math.Ceiling(seconds / deltaTime - 0.0001f);
			for (int i = 0; i < frames; i++)
			{
				Frame(deltaTime);
			}
		}

		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefabs[path] = prefab;
			prefab.isAsset = true;
			Refresh(prefab);
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isAsset = true;
			go.wasLive = false;
			return go;
		}

		public static Vector3 MousePosition
		{
			get { return Input.mouse; }
			set { Input.mouse = value; }
		}

		public static void SetMouseButton(int button, bool down)
		{
			if (down && !Input.mouseHeld.Contains(button))
			{
				Input.mousePending.Add(button);
			}
			if (down)
			{
				Input.mouseHeld.Add(button);
			}
			else
			{
				Input.mouseHeld.Remove(button);
			}
		}

		public static void SetButton(string name, bool held)
		{
			if (held)
			{
				Input.buttons.Add(name);
			}
			else
			{
				Input.buttons.Remove(name);
			}
		}

		public static void SetAxis(string name, float value)
		{
			Input.axes[name] = value;
		}

		public static void PressKey(KeyCode key)
		{
			Input.keysPending.Add(key);
		}

		public static void TypeText(string text)
		{
			GUILayout.typed = text;
		}

		public static void PressGUIButton(string text)
		{
			GUILayout.pressed.Add(text);
		}

		public static int QualityLevel
		{
			get { return qualityLevel; }
			set { qualityLevel = value; }
		}

		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			list.RemoveAll(delegate(T x) { return ReferenceEquals(x, item); });
		}

		internal static bool Alive(Object o)
		{
			return (object)o != null && !o.engineDestroyed;
		}

		private static bool Runs(MonoBehaviour mb)
		{
			return Alive(mb) && mb.engineOwner.Live;
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.Live)
				{
					foreach (Component c in go.components)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.engineDestroyed)
						{
							found.Add(mb);
						}
					}
				}
			}
			return found;
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.engineEnabled && mb.engineStarted && Runs(mb))
				{
					Send(mb, message, null, false);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			Tuple<Type, string, bool> key = Tuple.Create(type, name, hasArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					int count = m.GetParameters().Length;
					if (count == 1 && hasArg)
					{
						found = m;
						break;
					}
					if (count == 0 && found == null)
					{
						found = m;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, hasArg);
			if (m == null)
			{
				return false;
			}
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : new object[0]);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
				{
					StartRoutine(mb, routine, null);
				}
			}
			catch (Exception e)
			{
				Report(e, mb, name);
			}
			return true;
		}

		private static void Report(Exception e, Object where, string name)
		{
			Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
			// Exceptions from messages and coroutines go to standard output, not to Unity's log as
			// in the engine, but as there, the frame goes on and a coroutine that throws is ended.
			Console.WriteLine(string.Format("Exception in {0}.{1}: {2}", where == null ? "?" : where.GetType().Name, name, inner));
		}

		internal static Component AddComponent(GameObject go, Type type, bool honourRequire)
		{
			if (honourRequire)
			{
				foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				{
					bool present = false;
					foreach (Component existing in go.components)
					{
						present |= require.required.IsInstanceOfType(existing);
					}
					if (!present)
					{
						AddComponent(go, require.required, true);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.engineOwner = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.Live)
			{
				Activate(mb);
			}
			return c;
		}

		private static void Activate(MonoBehaviour mb)
		{
			if (!mb.engineAwoken)
			{
				mb.engineAwoken = true;
				Send(mb, "Awake", null, false);
			}
			if (mb.engineEnabled && !mb.engineEnableSent && Runs(mb))
			{
				mb.engineEnableSent = true;
				Send(mb, "OnEnable", null, false);
			}
		}

		private static void Deactivate(MonoBehaviour mb, bool stopRoutines)
		{
			if (mb.engineEnableSent)
			{
				mb.engineEnableSent = false;
				Send(mb, "OnDisable", null, false);
			}
			if (stopRoutines)
			{
				foreach (Coroutine c in routines.ToArray())
				{
					if (c.owner == (object)mb)
					{
						EndRoutine(c, false);
					}
				}
			}
		}

		internal static void SetEnableState(MonoBehaviour mb, bool enabled)
		{
			if (enabled)
			{
				Activate(mb);
			}
			else
			{
				Deactivate(mb, false);
			}
		}

		private static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			all.Add(root);
			for (int i = 0; i < all.Count; i++)
			{
				foreach (Transform child in all[i].transform.children)
				{
					all.Add(child.gameObject);
				}
			}
			return all;
		}

		internal static void Refresh(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
			{
				bool live = go.Live;
				if (live == go.wasLive)
				{
					continue;
				}
				go.wasLive = live;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.engineDestroyed)
					{
						continue;
					}
					if (live)
					{
						Activate(mb);
					}
					else if (!live)
					{
						Deactivate(mb, true);
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Alive(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				List<GameObject> all = Subtree(go);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray())
					{
						Retire(c);
					}
				}
				foreach (GameObject g in all)
				{
					RemoveRef(objects, g);
					g.engineDestroyed = true;
				}
				go.transform.Detach();
			}
			else if (component != null && !(component is Transform))
			{
				Retire(component);
				RemoveRef(component.engineOwner.components, component);
			}
			else if (component == null)
			{
				obj.engineDestroyed = true;
			}
		}

		private static void Retire(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.engineDestroyed)
			{
				Deactivate(mb, true);
				if (mb.engineAwoken)
				{
					Send(mb, "OnDestroy", null, false);
				}
				invokes.RemoveAll(delegate(PendingInvoke p) { return p.owner == (object)mb; });
			}
			c.engineDestroyed = true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.methodName = name;
			c.routine = routine;
			if (routine == null || !Runs(owner))
			{
				if (routine != null)
				{
					Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", owner.name));
				}
				c.done = true;
				return c;
			}
			routines.Add(c);
			Step(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Report(e, c.owner, c.methodName ?? "coroutine");
					more = false;
				}
				if (c.done)
				{
					return;
				}
				if (!more)
				{
					EndRoutine(c, true);
					return;
				}
				object current = c.routine.Current;
				c.waitingOn = current;
				c.yieldFrame = frame;
				Coroutine child = current as Coroutine;
				if (child != null)
				{
					if (child.done)
					{
						continue;
					}
					child.waiters.Add(c);
					return;
				}
				WaitForSeconds seconds = current as WaitForSeconds;
				if (seconds != null)
				{
					c.resumeTime = Time.now + seconds.seconds;
				}
				return;
			}
		}

		internal static void EndRoutine(Coroutine c, bool completed)
		{
			c.done = true;
			routines.Remove(c);
			if (completed)
			{
				foreach (Coroutine waiter in c.waiters.ToArray())
				{
					if (!waiter.done && waiter.waitingOn == c)
					{
						Step(waiter);
					}
				}
			}
		}

		internal static Object Clone(GameObject original, Component wanted)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.local = original.transform.position;
			root.transform.localRotation = original.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			root.isAsset = false;
			Refresh(root);
			return wanted == null ? (Object)root : (Object)map[wanted];
		}

		private static GameObject CloneTree(GameObject original, GameObject parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(original.name);
			if (parent == null)
			{
				go.isAsset = true;
				go.wasLive = false;
			}
			else
			{
				go.transform.parent = parent.transform;
				go.transform.local = original.transform.local;
				go.transform.localRotation = original.transform.localRotation;
			}
			go.selfActive = original.selfActive;
			go.layer = original.layer;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components.ToArray())
			{
				if (!(c is Transform) && !c.engineDestroyed)
				{
					map[c] = AddComponent(go, c.GetType(), false);
				}
			}
			foreach (Transform child in original.transform.children.ToArray())
			{
				CloneTree(child.gameObject, go, map);
			}
			return go;
		}

		/// <summary>
		/// Every instance field declared in the component's own classes above MonoBehaviour is
		/// copied, private and unserialized ones too, and references to cloned objects, whether in
		/// a field or inside an array or List, point to their clones, while other class values are
		/// shared. Unity copies only serialized fields and gives serializable class values their
		/// own copy.
		/// </summary>
		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			Behaviour behaviour = from as Behaviour;
			if (behaviour != null)
			{
				((Behaviour)to).engineEnabled = behaviour.engineEnabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			object mapped;
			if (value is Object)
			{
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					object item = copy.GetValue(i);
					if (item is Object && map.TryGetValue(item, out mapped))
					{
						copy.SetValue(mapped, i);
					}
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(item is Object && map.TryGetValue(item, out mapped) ? mapped : item);
				}
				return list;
			}
			return value;
		}
	}
}
