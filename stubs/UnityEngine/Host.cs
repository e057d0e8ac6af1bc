// Plain stand-in for the Unity engine: the player loop, scenes, time and input, and the calls
// that let a host program (the example, the tests) drive frames, keys and physics events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static readonly List<string> sceneNames = new List<string>();
		private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static HashSet<string> keysPending = new HashSet<string>();
		private static HashSet<string> keysDown = new HashSet<string>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static int building;
		private static bool inFrame;
		private static string pendingLoad;
		private static float fixedTime;

		internal static float deltaTime, time, timeSinceLevelLoad, timeScale = 1, realTime;
		internal static int frame;

		/// <summary>What the scripts reported as errors (exceptions are logged and the loop goes on, as in Unity).</summary>
		public static readonly List<string> Errors = new List<string>();

		public static string SceneName { get; private set; }

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		// ---- scenes ----

		public static void AddScene(string name, Action build)
		{
			if (!sceneBuilders.ContainsKey(name)) sceneNames.Add(name);
			sceneBuilders[name] = build;
		}

		internal static bool HasScene(string name) { return name != null && sceneBuilders.ContainsKey(name); }
		internal static bool HasScene(int index) { return index >= 0 && index < sceneNames.Count; }

		internal static void LoadLevel(string name)
		{
			if (!HasScene(name)) { Errors.Add("Level '" + name + "' is not registered"); return; }
			pendingLoad = name;
			if (!inFrame) DoLoad();
		}

		internal static void LoadLevel(int index) { LoadLevel(sceneNames[index]); }

		public static void Load(string name) { LoadLevel(name); }

		private static void DoLoad()
		{
			string name = pendingLoad;
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.kept && go.transform.parent == null) Kill(go);
			destroys.RemoveAll(d => !d.Key);
			SceneName = name;
			timeSinceLevelLoad = 0;
			Build(sceneBuilders[name]);
		}

		/// <summary>Builds objects as a scene load does: Awake runs once the whole build is done.</summary>
		public static void Build(Action build)
		{
			int first = objects.Count;
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject go in objects.GetRange(first, objects.Count - first))
					foreach (Component c in go.components.ToArray()) Wake(c);
		}

		/// <summary>Makes a prefab: an object kept outside the scene that only Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Ends everything, kept objects too, and sets time and input back to the start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			keysPending.Clear();
			keysDown.Clear();
			axes.Clear();
			Errors.Clear();
			GUIHost.Reset();
			pendingLoad = null;
			time = timeSinceLevelLoad = realTime = fixedTime = deltaTime = 0;
			timeScale = 1;
			frame = 0;
			AudioListener.volume = 1;
			SceneName = null;
		}

		// ---- objects ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			if (building == 0 && !c.owner.prefab && objects.Contains(c.owner)) Wake(c);
		}

		private static void Wake(Component c)
		{
			if (c.destroyed) return;
			c.EngineAwake();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
		}

		internal static void Keep(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.kept = true;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in objects)
			{
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		internal static void Destroy(Object obj, float delay)
		{
			// Destroying a Transform is dropped here without a message, unlike Unity, which logs
			// an error that the transform component cannot be destroyed.
			if (ReferenceEquals(obj, null) || obj is Transform) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		private static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) Kill(child.gameObject);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
				c.owner.components.Remove(c);
			obj.destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, map);
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			root.transform.localScale = source.transform.localScale;
			List<Component> made = new List<Component>();
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component c = pair.Value as Component;
				if (c == null || c is Transform) continue;
				made.Add(c);
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.DeclaringType.Assembly != typeof(Host).Assembly)
							f.SetValue(c, Repoint(f.GetValue(c), map));
				c.Copied();
			}
			root.name = source.name + "(Clone)";
			if (building == 0)
				foreach (Component c in made) Wake(c);
			return original is Component ? map[original] : root;
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = (Component)c.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				clone.owner = copy;
				if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
				childCopy.transform.localScale = child.localScale;
			}
			return copy;
		}

		// References that lead inside the copied hierarchy are pointed at the copy.
		private static object Repoint(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Repoint(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		// ---- messages ----

		private static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		private static void Call(MonoBehaviour mb, string name, object argument = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { argument });
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		private static void Report(Exception e)
		{
			Errors.Add(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		internal static void Send(GameObject go, string name, object argument)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, argument);
		}

		/// <summary>The physics stand-in's trigger event: target's trigger entered (or left) by other.</summary>
		public static void Trigger(GameObject target, GameObject other, bool enter = true)
		{
			Send(target, enter ? "OnTriggerEnter" : "OnTriggerExit", other.collider);
		}

		/// <summary>The physics stand-in's collision event: target hit by other.</summary>
		public static void Collide(GameObject target, GameObject other)
		{
			Vector3 own = target.rigidbody ? target.rigidbody.velocity : Vector3.zero;
			Vector3 theirs = other.rigidbody ? other.rigidbody.velocity : Vector3.zero;
			Send(target, "OnCollisionEnter", new Collision(other, theirs - own, target.transform.position));
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		private static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e); return; }
			c.waitingFor = c.routine.Current;
			c.yieldFrame = frame;
			if (c.waitingFor is WaitForSeconds w) c.resumeTime = time + w.seconds;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner) { c.done = true; continue; }
				object w = c.waitingFor;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is Coroutine inner) ready = inner.done;
				else if (w is WaitForSeconds) ready = c.yieldFrame < frame && time >= c.resumeTime;
				else ready = c.yieldFrame < frame;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the loop ----

		/// <summary>Runs one frame of 1/60 s of real time.</summary>
		public static void Frame()
		{
			inFrame = true;
			frame++;
			keysDown = keysPending;
			keysPending = new HashSet<string>();
			realTime += FrameTime;
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			StartPending();
			float frameDelta = deltaTime;
			fixedTime += deltaTime;
			deltaTime = Time.fixedDeltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c is Rigidbody rb) rb.Step(Time.fixedDeltaTime);
			}
			deltaTime = frameDelta;
			StartPending();
			Each("Update");
			RunCoroutines(false);
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Animation a) a.Advance(deltaTime);
			Each("LateUpdate");
			GUIHost.BeginFrame();
			Each("OnGUI");
			RunCoroutines(true);
			GUIHost.EndFrame();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= time)
				{
					destroys.Remove(d);
					Kill(d.Key);
				}
			keysDown.Clear();
			inFrame = false;
			if (pendingLoad != null) DoLoad();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>Runs frames for this much real time.</summary>
		public static void Seconds(float seconds) { Frames((int)Math.Round(seconds / FrameTime)); }

		private static void StartPending()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.started && mb.enabled && !mb.destroyed)
						{
							mb.started = true;
							again = true;
							Call(mb, "Start");
						}
			}
		}

		private static void Each(string message)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed)
					{
						// Each script's OnGUI starts with an untinted GUI.color.
						if (message == "OnGUI") GUI.color = Color.white;
						Call(mb, message);
					}
		}

		// ---- input ----

		public static void PressKey(string name) { keysPending.Add(name); }

		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static bool KeyDown(string name) { return keysDown.Contains(name); }

		internal static float Axis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		// ---- lookup ----

		/// <summary>Finds live objects by a path of names such as "PinSet3/Pin7"; "*" stands for every child.</summary>
		public static List<GameObject> FindAll(string path)
		{
			List<GameObject> found = new List<GameObject>();
			string[] parts = path.Split('/');
			foreach (GameObject go in objects)
				if (go.transform.parent == null && (parts[0] == "*" || go.name == parts[0])) Walk(go, parts, 1, found);
			return found;
		}

		private static void Walk(GameObject go, string[] parts, int index, List<GameObject> found)
		{
			if (index == parts.Length) { found.Add(go); return; }
			foreach (Transform child in go.transform)
				if (parts[index] == "*" || child.gameObject.name == parts[index]) Walk(child.gameObject, parts, index + 1, found);
		}

		public static GameObject Find(string path)
		{
			List<GameObject> found = FindAll(path);
			return found.Count > 0 ? found[0] : null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.deltaTime; } }
		/// <summary>
		/// Inside FixedUpdate this still gives the frame's time, the same for every fixed step of
		/// that frame, unlike Unity, which returns Time.fixedTime there.
		/// </summary>
		public static float time { get { return Host.time; } }
		public static float timeSinceLevelLoad { get { return Host.timeSinceLevelLoad; } }
		/// <summary>
		/// Fixed at 0.02 with no setter, while Unity lets scripts set Time.fixedDeltaTime; 0.02 is
		/// Unity's default step.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		public static bool CanStreamedLevelBeLoaded(string name) { return Host.HasScene(name); }
		public static bool CanStreamedLevelBeLoaded(int index) { return Host.HasScene(index); }
		public static float GetStreamProgressForLevel(string name) { return Host.HasScene(name) ? 1 : 0; }
	}

	public static class Input
	{
		/// <summary>
		/// Any key name counts as known here, so a name never pressed just gives false, unlike
		/// Unity, which throws ArgumentException for a key name it does not know.
		/// </summary>
		public static bool GetKeyDown(string name) { return Host.KeyDown(name); }
		/// <summary>
		/// Gives exactly the value last stored by Host.SetAxis, with no smoothing, and 0 for an
		/// axis never set, unlike Unity, which throws ArgumentException for an axis not set up in
		/// its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return Host.Axis(axisName); }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 1024 by 768 in this stub, unlike Unity, which reports the real
		/// window or display size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}
}
