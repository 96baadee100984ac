// Stand-in for the Unity player itself: the frame loop that sends the scripts' messages, runs
// their coroutines, steps physics and animation, draws OnGUI, destroys objects and loads scenes;
// with Time, Application, Screen, Input, Debug and PlayerPrefs. The host program drives it through
// the Engine class, which has no counterpart in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: scenes, frames and the log.</summary>
	public static class Engine
	{
		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Errors and exceptions the scripts raised, as Unity would log them.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static TextWriter Log = Console.Error;
		public static bool QuitRequested;

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sPending = new List<MonoBehaviour>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> sPosted = new List<Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> sMethods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly HashSet<string> sTags = new HashSet<string>();
		static int sSuspend;
		static string sPendingLevel;
		static float sFixedTime;
		internal static int sFrame;

		/// <summary>Forgets every object and all engine state, then loads the first scene.</summary>
		public static void Start(string firstScene)
		{
			foreach (GameObject go in sObjects.ToArray()) DestroyNow(go, false);
			sObjects.Clear(); sPending.Clear(); sCoroutines.Clear(); sDestroyQueue.Clear(); sPosted.Clear();
			Errors.Clear();
			QuitRequested = false;
			sPendingLevel = null;
			sFixedTime = 0;
			sFrame = 0;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Physics.Reset();
			LoadNow(firstScene);
		}

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Frame(float dt)
		{
			sFrame++;
			Time.Advance(dt);
			Input.NextFrame();
			foreach (Action a in sPosted.ToArray()) { sPosted.Remove(a); Guard(a); }
			RunStarts();
			sFixedTime += Time.deltaTime;
			while (sFixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				sFixedTime -= Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			CallAll("Update");
			RunCoroutines();
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			foreach (AudioSource a in Live<AudioSource>()) a.Advance(Time.deltaTime);
			CallAll("LateUpdate");
			Event.current = new Event(EventType.Layout);
			CallAll("OnGUI");
			Event.current = new Event(EventType.Repaint);
			GUI.BeginRepaint();
			CallAll("OnGUI");
			Event.current = new Event(EventType.Layout);
			EndOfFrame();
		}

		/// <summary>Runs an action at the start of the next frame, as a call from Java would arrive.</summary>
		public static void Post(Action action) { sPosted.Add(action); }

		/// <summary>Scene tags; looking up one that no scene declared is an error, as in Unity.</summary>
		public static void DeclareTags(params string[] tags) { foreach (string t in tags) sTags.Add(t); }
		internal static void CheckTag(string tag)
		{
			// While no scene has declared any tag, every tag passes this check. Unity checks
			// against the project's tag list, so there an unknown tag fails even then.
			if (sTags.Count > 0 && !sTags.Contains(tag) && tag != "Untagged")
				throw new UnityException("Tag: " + tag + " is not defined!");
		}

		/// <summary>Makes a new root object a prefab: a template outside the scene that frames don't
		/// run, Find* doesn't see and scene loads keep. Build its children after this call.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.mTemplate = true;
			return go;
		}

		public static void LogError(string message)
		{
			Errors.Add(message);
			Log.WriteLine("Error: " + message);
		}
		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Errors.Add(e.ToString());
			Log.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		static void Guard(Action a)
		{
			try { a(); } catch (Exception e) { LogException(e); }
		}

		internal static void Register(GameObject go) { sObjects.Add(go); }

		internal static List<GameObject> LiveObjects()
		{
			return sObjects.FindAll(go => go.IsLive);
		}
		internal static List<T> Live<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in sObjects)
				if (go.IsLive)
					foreach (Component c in go.mComponents)
						if (c is T && !c.mDestroyed) found.Add((T)c);
			return found;
		}

		// ---- awake, enable, disable ----

		internal static void LivenessChanged(GameObject go, bool wasLive)
		{
			bool now = go.IsLive;
			if (now == wasLive) return;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.mDestroyed) continue;
				if (now) Wake(mb);
				else Sleep(mb, true);
			}
		}
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.gameObject.IsLive) Wake(mb);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !b.gameObject.IsLive) return;
			if (b.mEnabled) Wake(mb);
			else Sleep(mb, false);
		}
		static void Wake(MonoBehaviour mb)
		{
			if (sSuspend > 0) { sPending.Add(mb); return; }
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.mEnabled && !mb.mOnEnableCalled && mb.gameObject.IsLive && !mb.mDestroyed)
			{
				mb.mOnEnableCalled = true;
				Call(mb, "OnEnable", null, false);
			}
		}
		static void Sleep(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb.mOnEnableCalled)
			{
				mb.mOnEnableCalled = false;
				Call(mb, "OnDisable", null, false);
			}
			if (stopCoroutines) StopCoroutines(mb);
		}
		static void Suspend() { sSuspend++; }
		static void Resume()
		{
			if (--sSuspend > 0) return;
			while (sPending.Count > 0)
			{
				MonoBehaviour[] pending = sPending.ToArray();
				sPending.Clear();
				foreach (MonoBehaviour mb in pending)
					if (!mb.mDestroyed && mb.gameObject.IsLive) Wake(mb);
			}
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			MethodInfo noArg = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == (hasArg ? 1 : 0)) { found = m; break; }
					if (n == 0 && noArg == null) noArg = m;
				}
			found = found ?? noArg;
			sMethods[key] = found;
			return found;
		}

		/// <summary>Calls the named message if the behaviour has it; true when it had it.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, hasArg);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		/// <summary>SendMessage to every behaviour of a live object.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.IsLive) return false;
			bool received = false;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.mDestroyed) received |= Call(mb, name, value, true);
			}
			return received;
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (mb.mEnabled && !mb.mDestroyed && mb.gameObject.IsLive && (name == "OnGUI" || mb.mStarted))
				{
					if (name == "OnGUI") GUI.BeginCall();
					Call(mb, name, null, false);
				}
		}
		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (!mb.mStarted && mb.mEnabled && mb.mAwoken && !mb.mDestroyed && mb.gameObject.IsLive)
				{
					mb.mStarted = true;
					Call(mb, "Start", null, false);
				}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { mOwner = owner };
			if (!owner.gameObject.IsLive)
			{
				LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.mDone = true;
				return c;
			}
			c.mStack.Push(routine);
			sCoroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in sCoroutines) if (c.mOwner == (object)owner) c.mDone = true;
			sCoroutines.RemoveAll(c => c.mDone);
		}
		static void Step(Coroutine c)
		{
			c.mWaitFor = null;
			c.mWaitUntil = float.NegativeInfinity;
			while (!c.mDone)
			{
				if (c.mStack.Count == 0) { c.mDone = true; return; }
				IEnumerator top = c.mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.mDone = true; return; }
				if (!more) { c.mStack.Pop(); continue; }
				object y = top.Current;
				c.mResumeFrame = sFrame + 1;
				WaitForSeconds w = y as WaitForSeconds;
				Coroutine other = y as Coroutine;
				IEnumerator nested = y as IEnumerator;
				if (w != null) { c.mWaitUntil = Time.time + w.mSeconds; return; }
				if (other != null) { if (other.mDone) continue; c.mWaitFor = other; return; }
				if (nested != null) { c.mStack.Push(nested); continue; }
				return;
			}
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mDone) continue;
				if (c.mOwner.mDestroyed || !c.mOwner.gameObject.IsLive) { c.mDone = true; continue; }
				if (c.mResumeFrame > sFrame || Time.time < c.mWaitUntil) continue;
				if (c.mWaitFor != null && !c.mWaitFor.mDone) continue;
				Step(c);
			}
			sCoroutines.RemoveAll(c => c.mDone);
		}

		// ---- destroy, instantiate, scenes ----

		internal static void Destroy(Object obj, float delay)
		{
			if (Object.IsNull(obj)) return;
			sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		internal static void DestroyImmediate(Object obj) { if (!Object.IsNull(obj)) DestroyNow(obj, true); }
		static void DestroyNow(Object obj, bool messages)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// Destroying a Transform here destroys its whole object and that object's
				// children. Unity refuses to destroy a Transform component and only logs an error.
				if (c is Transform) { DestroyNow(c.gameObject, messages); return; }
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && messages) { Sleep(mb, true); Call(mb, "OnDestroy", null, false); }
				c.mDestroyed = true;
				c.gameObject.mComponents.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject, messages);
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && messages && go.IsLive) Sleep(mb, true);
				if (mb != null && messages && mb.mAwoken) Call(mb, "OnDestroy", null, false);
				if (mb != null) StopCoroutines(mb);
			}
			foreach (Component c in go.mComponents) c.mDestroyed = true;
			go.mDestroyed = true;
			if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
			sObjects.Remove(go);
		}
		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> e in sDestroyQueue.ToArray())
				if (e.Value <= Time.time)
				{
					sDestroyQueue.Remove(e);
					DestroyNow(e.Key, true);
				}
			if (sPendingLevel != null)
			{
				string level = sPendingLevel;
				sPendingLevel = null;
				foreach (GameObject go in sObjects.ToArray())
					if (go.transform.mParent == null && !go.mKeep && !go.mTemplate && !go.mDestroyed) DestroyNow(go, true);
				LoadNow(level);
			}
		}
		internal static void LoadLevel(string name) { sPendingLevel = name; }
		static void LoadNow(string name)
		{
			Application.sLoadedLevelName = name;
			Suspend();
			try { SceneBuilder(name); }
			catch (Exception e) { LogException(e); }
			Resume();
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			Suspend();
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
				foreach (Object o in map.Values)
					if (o is MonoBehaviour && ((MonoBehaviour)o).gameObject.IsLive) Wake((MonoBehaviour)o);
			}
			finally { Resume(); }
			return original is GameObject ? copy : map[original];
		}
		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.mActive = source.mActive;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.mGameObject = copy;
				copy.mComponents.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.mChildren)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.mParent = ct;
				ct.mChildren.Add(cc.transform);
			}
			return copy;
		}
		/// <summary>Copies what Unity would serialize: the engine components' own state, and a
		/// script's public (or [SerializeField]) fields that are not [NonSerialized]. References
		/// into the copied tree point at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !engineType) continue;
					if (!engineType && (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					object v = f.GetValue(from);
					if (engineType || Serializable(f.FieldType)) f.SetValue(to, CopyValue(v, map, engineType));
				}
			Behaviour b = from as Behaviour;
			if (b != null) ((Behaviour)to).mEnabled = b.mEnabled;
			ICloneState s = to as ICloneState;
			if (s != null) s.AfterClone(map);
		}
		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsSerializable && !typeof(ICollection).IsAssignableFrom(t) && t.IsClass && t.Namespace == null);
		}
		internal static object CopyValue(object v, Dictionary<Object, Object> map, bool shallow)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (uo != null) { Object mapped; return map.TryGetValue(uo, out mapped) ? mapped : uo; }
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, shallow), i);
				return na;
			}
			IList list = v as IList;
			if (list != null && t.IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object o in list) nl.Add(CopyValue(o, map, shallow));
				return nl;
			}
			if (shallow || !t.IsSerializable) return v;
			object copy = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsNotSerialized) f.SetValue(copy, CopyValue(f.GetValue(v), map, false));
			return copy;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return o.mId; }
		}
	}

	/// <summary>An engine component whose copy needs more than its fields copied.</summary>
	internal interface ICloneState
	{
		void AfterClone(Dictionary<Object, Object> map);
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		static float sTimeScale = 1;
		public static float timeScale { get { return sTimeScale; } set { sTimeScale = Math.Max(0, value); } }
		internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; sTimeScale = 1; }
		internal static void Advance(float dt)
		{
			// realtimeSinceStartup adds up only the durations the host passes to Frame, not
			// wall-clock time as in Unity. So it stands still between the host's calls, however
			// long they take.
			realtimeSinceStartup += dt;
			// deltaTime is the host's dt times timeScale with no upper cap, whereas Unity clamps
			// it to Time.maximumDeltaTime. A long host step therefore runs that many FixedUpdate
			// steps in one frame: a dt of 1 second gives 50 steps at 0.02.
			deltaTime = dt * sTimeScale;
			time += deltaTime;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		internal static string sLoadedLevelName = "";
		/// <summary>Android, the game's own platform.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get { return sLoadedLevelName; } }
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Quit only sets a flag for the host to read. Frames keep running and no quit message
		/// reaches the scripts, unlike Unity's Quit in a player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen starts at a fixed 800 by 480 whatever the host has, where Unity reports the
		/// device's real size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		/// <summary>
		/// The fullscreen argument is ignored and the new size holds at once. Unity applies a
		/// resolution change only when the current frame finishes.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
		public static void LogError(object message) { Engine.LogError("" + message); }
	}

	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum iPhoneTouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>One finger and the keys. The host queues what the user does; each frame takes the
	/// next queued change, as a device reports one change per frame.</summary>
	public static class Input
	{
		static readonly Queue<Action> sQueue = new Queue<Action>();
		static bool sFingerDown;
		static Touch sTouch;
		static bool sHasTouch;
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();

		/// <summary>Host: a finger goes down at a screen point (origin bottom-left).</summary>
		public static void Press(Vector2 position) { sQueue.Enqueue(() => { sFingerDown = true; Set(position, TouchPhase.Began); }); }
		/// <summary>Host: the held finger moves.</summary>
		public static void Drag(Vector2 position) { sQueue.Enqueue(() => Set(position, TouchPhase.Moved)); }
		/// <summary>Host: the held finger lifts where it is.</summary>
		public static void Release() { sQueue.Enqueue(() => { sFingerDown = false; Set(sTouch.position, TouchPhase.Ended); }); }
		public static void PressKey(KeyCode key) { sQueue.Enqueue(() => { sHeld.Add(key); sDown.Add(key); }); }
		public static void ReleaseKey(KeyCode key) { sQueue.Enqueue(() => { sHeld.Remove(key); sUp.Add(key); }); }

		static void Set(Vector2 position, TouchPhase phase)
		{
			sTouch.position = position;
			sTouch.phase = phase;
			sHasTouch = true;
		}
		internal static void Reset()
		{
			sQueue.Clear(); sHeld.Clear(); sDown.Clear(); sUp.Clear();
			sFingerDown = false; sHasTouch = false;
		}
		internal static void NextFrame()
		{
			sDown.Clear(); sUp.Clear();
			if (sHasTouch && !sFingerDown && sTouch.phase == TouchPhase.Ended) sHasTouch = false;
			else if (sHasTouch) sTouch.phase = TouchPhase.Stationary;
			if (sQueue.Count > 0) sQueue.Dequeue()();
			sTouch.deltaTime = Time.deltaTime;
		}

		public static int touchCount { get { return sHasTouch ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return sTouch;
		}
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		/// <summary>As on a phone, the first touch also acts as the mouse and as "Fire1".</summary>
		public static Vector3 mousePosition { get { return sTouch.position; } }
		public static bool GetButtonDown(string name) { return name == "Fire1" && sHasTouch && sTouch.phase == TouchPhase.Began; }
		public static bool GetButton(string name) { return name == "Fire1" && sHasTouch && sTouch.phase != TouchPhase.Ended; }
	}

	/// <summary>Kept in a file so that a second run continues the first.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> sInts;
		static string sFilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");

		/// <summary>Stand-in only: where the values are kept.</summary>
		public static string FilePath
		{
			get { return sFilePath; }
			set { sFilePath = value; sInts = null; }
		}
		static Dictionary<string, int> Ints
		{
			get
			{
				if (sInts != null) return sInts;
				sInts = new Dictionary<string, int>();
				if (File.Exists(sFilePath))
					foreach (string line in File.ReadAllLines(sFilePath))
					{
						int tab = line.LastIndexOf('\t');
						int v;
						if (tab > 0 && int.TryParse(line.Substring(tab + 1), out v)) sInts[line.Substring(0, tab)] = v;
					}
				return sInts;
			}
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Ints.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// SetInt changes only the table in memory, and only Save writes the file. Unity also
		/// writes the preferences to disk itself when the application quits, which this stub never
		/// does.
		/// </summary>
		public static void SetInt(string key, int value) { Ints[key] = value; }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sFilePath)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> e in Ints) lines.Add(e.Key + "\t" + e.Value);
			File.WriteAllLines(sFilePath, lines);
		}
	}
}
