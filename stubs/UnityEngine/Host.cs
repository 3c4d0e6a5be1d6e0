// Stand-in for the Unity engine (not Unity's code): MonoBehaviour, coroutines, and the host's part
// that Unity itself would play: scenes, the frame loop, 2D contacts and typed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void Cloned() { awoken = started = false; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			co.stack.Push(routine);
			Host.Step(co);
			return co;
		}

		// Stops the coroutine that runs this very enumerator.
		public void StopCoroutine(IEnumerator routine)
		{
			Host.routines.RemoveAll(c => ReferenceEquals(c.routine, routine));
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }
	public sealed class WaitForFixedUpdate { }

	/// <summary>
	/// The host's API (not Unity's): scenes, frames, input, screen and platform.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		public static string PrefsPath = "PlayerPrefs.txt";

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static readonly List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
		static HashSet<Tuple<Collider2D, Collider2D, bool>> contacts = new HashSet<Tuple<Collider2D, Collider2D, bool>>();
		internal static bool loading;
		internal static float realTime;
		internal static int frame;
		static int phase, pendingLevel = -1;
		const int Fixed = 0, Update = 1, EndOfFrame = 2, Idle = 3;

		public static void Reset(string prefsPath)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			foreach (var list in new IList[] { objects, destroyQueue, routines, invokes, scenes }) list.Clear();
			prefabs.Clear();
			contacts.Clear();
			frame = 0;
			phase = Idle;
			pendingLevel = -1;
			realTime = Time.time = 0;
			Time.timeScale = 1;
			PrefsPath = prefsPath;
			PlayerPrefs.Load();
			Input.inputString = string.Empty;
			Input.keys.Clear();
			Application.platform = RuntimePlatform.WindowsPlayer;
			Screen.width = 720;
			Screen.height = 1280;
		}

		public static void AddScene(string name, Action build) { scenes.Add(Tuple.Create(name, build)); }

		// A prefab lives outside the scene until Instantiate copies it in.
		public static void AddPrefab(string path, GameObject prefab)
		{
			foreach (GameObject go in Tree(prefab)) objects.Remove(go);
			prefabs[path] = prefab;
		}

		public static RuntimePlatform platform { set { Application.platform = value; } }
		public static TouchScreenKeyboard keyboard { get { return TouchScreenKeyboard.last; } }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void Type(string text) { Input.inputString = text; }
		public static void PressKey(KeyCode key) { Input.keys.Add(key); }
		public static void SetMouse(Vector3 position) { Input.mousePosition = position; }
		public static void Seed(int seed) { Random.random = new System.Random(seed); }

		// An object by name, active or not.
		public static GameObject FindAny(string name)
		{
			return GameObject.Find(name) ?? objects.FirstOrDefault(o => o.name == name);
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Item1 == name); }
		internal static void RequestLevel(int index) { pendingLevel = index; }

		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep) Kill(go);
			routines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.Item1.destroyed);
			contacts.Clear();
			var before = new HashSet<GameObject>(objects);
			loading = true;
			try { scenes[index].Item2(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (!before.Contains(go) && go.transform.parent is null) Activate(go);
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += FrameTime;
			phase = Fixed;
			Contacts();
			Resume();
			phase = Update;
			// Only Start and Update are called in this loop; scripts' FixedUpdate and LateUpdate
			// never run, unlike Unity. The scripts are gathered once, so a script added during
			// this frame's Update waits for the next frame.
			MonoBehaviour[] behaviours = Behaviours();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && Live(mb)) Call(mb, "Update");
			foreach (var i in invokes.Where(i => i.Item3 <= Time.time).ToArray())
			{
				invokes.Remove(i);
				if (!i.Item1.destroyed) Call(i.Item1, i.Item2);
			}
			Resume();
			phase = EndOfFrame;
			Resume();
			phase = Idle;
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) { go.transform.parent?.children.Remove(go.transform); Kill(go); }
				else if (!o.destroyed) { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
			}
			destroyQueue.Clear();
			routines.RemoveAll(c => c.owner.destroyed);
			Input.inputString = string.Empty;
			Input.keys.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
			}
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		static void Kill(GameObject go)
		{
			// Neither OnDisable nor OnDestroy is called on the scripts that die here, unlike
			// Unity, which calls both.
			foreach (GameObject g in Tree(go).ToArray())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		// Awake on first activation, OnEnable on each.
		internal static void Activate(GameObject root)
		{
			if (loading || !root.activeInHierarchy) return;
			foreach (GameObject go in Tree(root).ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		// OnDisable, and the coroutines of the object and its children stop.
		internal static void Deactivate(GameObject root)
		{
			foreach (GameObject go in Tree(root).Where(g => g.activeInHierarchy).ToArray())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
				{
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
					routines.RemoveAll(c => ReferenceEquals(c.owner, mb));
				}
		}

		internal static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Method(mb.GetType(), method, new object[0]);
			if (m != null) Invoke(mb, m, new object[0]);
		}

		// Calls the method of that name on every script of the object; an IEnumerator starts as a coroutine.
		internal static void Send(GameObject go, string method, object[] args, bool needReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Method(mb.GetType(), method, args);
				if (m == null) continue;
				received = true;
				Invoke(mb, m, args);
			}
			if (!received && needReceiver) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		static MethodInfo Method(Type type, string name, object[] args)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && ps.Length == args.Length && ps.Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok))
						return m;
				}
			return null;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? string.Empty).Split('\n').FirstOrDefault()?.Trim();
			Debug.Log(e.GetType().Name + ": " + e.Message + " " + at);
		}

		// Runs a coroutine to its next yield.
		internal static void Step(Coroutine co)
		{
			try
			{
				while (co.stack.Count > 0)
				{
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext()) { co.stack.Pop(); continue; }
					if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
					co.wait = top.Current;
					co.frame = frame + (co.wait is WaitForEndOfFrame && phase < EndOfFrame ? 0 : 1);
					if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
					if (!routines.Contains(co)) routines.Add(co);
					return;
				}
			}
			catch (Exception e) { LogException(e); }
			co.done = true;
			routines.Remove(co);
		}

		static void Resume()
		{
			foreach (Coroutine co in routines.ToArray())
			{
				int wants = co.wait is WaitForFixedUpdate ? Fixed : co.wait is WaitForEndOfFrame ? EndOfFrame : Update;
				bool ready = wants == phase && co.frame <= frame && routines.Contains(co)
					&& !(co.wait is WaitForSeconds && Time.time < co.until - 0.0001f)
					&& !(co.wait is Coroutine c && !c.done);
				if (ready) Step(co);
			}
		}

		// Two enabled circle colliders that begin to overlap: OnTriggerEnter2D when either is a trigger,
		// else OnCollisionEnter2D, to both.
		static void Contacts()
		{
			// Unlike Unity, no Rigidbody2D is needed for a contact, only circle colliders count,
			// only the x scale sets the radius, and no Stay or Exit messages are ever sent.
			CircleCollider2D[] cols = objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<Tuple<Collider2D, Collider2D, bool>>();
			var enter = new List<Tuple<Collider2D, Collider2D, bool>>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					CircleCollider2D a = cols[i], b = cols[j];
					float r = a.radius * Math.Abs(a.transform.lossyScale.x) + b.radius * Math.Abs(b.transform.lossyScale.x);
					Vector3 d = a.transform.position - b.transform.position;
					if (d.x * d.x + d.y * d.y >= r * r) continue;
					var key = Tuple.Create<Collider2D, Collider2D, bool>(a, b, a.isTrigger || b.isTrigger);
					now.Add(key);
					if (!contacts.Contains(key)) enter.Add(key);
				}
			contacts = now;
			foreach (var e in enter)
			{
				if (e.Item3)
				{
					Send(e.Item1.gameObject, "OnTriggerEnter2D", new object[] { e.Item2 }, false);
					Send(e.Item2.gameObject, "OnTriggerEnter2D", new object[] { e.Item1 }, false);
				}
				else
				{
					Send(e.Item1.gameObject, "OnCollisionEnter2D", new object[] { new Collision2D { gameObject = e.Item2.gameObject } }, false);
					Send(e.Item2.gameObject, "OnCollisionEnter2D", new object[] { new Collision2D { gameObject = e.Item1.gameObject } }, false);
				}
			}
		}
	}
}
