// Stand-in for the Unity engine's player loop and scene loading (not the engine itself). The host
// program registers a builder for each scene, starts the first one and runs frames: Awake on new
// scripts of active objects, Start before a script's first update, FixedUpdate at the fixed step in
// scaled time, Update, then due Invoke calls; a scene load switches at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal struct Invocation { public MonoBehaviour target; public string method; public float due; }

		public const float frameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string activeScene;
		internal static string pendingScene;
		internal static bool buildingAsset;
		static bool loading;
		static float fixedClock;

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Starts the game afresh, as launching it does: nothing of an earlier run stays but saved files.
		public static void Start(string firstScene)
		{
			foreach (GameObject go in objects) go.kept = false;
			invokes.Clear();
			Input.Clear();
			PlayerPrefs.Reload();
			Time.time = fixedClock = 0;
			Time.timeScale = 1;
			Load(firstScene);
		}

		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			float frameDelta = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			for (fixedClock += frameDelta; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
				Each("FixedUpdate");
			Time.deltaTime = frameDelta;
			Each("Update");
			foreach (Invocation i in invokes.ToArray())
				if (i.due <= Time.time)
				{
					invokes.Remove(i);
					if (i.target) Call(i.target, i.method);
				}
			Input.EndFrame();
			if (pendingScene != null) Load(pendingScene);
		}

		internal static void Add(GameObject go)
		{
			if (!buildingAsset) objects.Add(go);
		}

		// Runs Awake on each script of an active object that has not had it yet.
		internal static void Awaken()
		{
			if (loading) return;
			foreach (MonoBehaviour b in Behaviours())
				if (b && !b.awoken && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		// Calls a script's method by name, private or public, as Unity does.
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, method);
		}

		static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
				throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.parent && !go.kept) Object.Destroy(go);
			activeScene = name;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			try { build(); }
			finally { loading = false; }
			Awaken();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// The switch happens at the end of the current frame.
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}
