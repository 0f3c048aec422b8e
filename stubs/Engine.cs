// Stand-in for the Unity 4 engine (namespace UnityEngine), which is not rebuilt here: objects,
// components, script messages, coroutines and the frame loop, with only the members that the
// scripts in src/ call, plus what the console host in example/ needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Clones a GameObject with its tag, components, public field values and children, points
		/// references inside the copied hierarchy at the copies and runs its Awake at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (source == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}

			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Engine.Clone(source, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component)
				{
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						object value = field.GetValue(pair.Key);
						Object copied;
						if (value is Object && copies.TryGetValue((Object)value, out copied))
						{
							value = copied;
						}
						field.SetValue(pair.Value, value);
					}
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.AwakePending();
			return copy;
		}

		/// <summary>The object and its children leave the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Component component = obj as Component;
			Engine.destroyed.Add(component != null ? component.gameObject : (GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool removed;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !removed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			if (removed)
			{
				throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			}
			active = value;
			if (value && !Engine.loading)
			{
				Engine.AwakePending();
			}
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Engine.Attach(this, component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each of this object's scripts, passing
		/// value where the method takes a parameter.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				received |= Engine.Call(script, methodName, value);
			}
			if (!received)
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the routine at once to its first yield; the frames resume it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
		}
	}

	/// <summary>What the engine throws when a destroyed object is used.</summary>
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float time { get { return (float)Engine.time; } }

		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			foreach (MonoBehaviour script in Engine.scripts.ToList())
			{
				Engine.Call(script, "OnApplicationQuit", null);
			}
			Engine.quit = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab;
			return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	/// <summary>
	/// The engine's loop, for the host: the registered scenes and prefabs, the scene's objects and
	/// scripts, and one frame at a time.
	/// </summary>
	public static class Engine
	{
		public const float FrameLength = 0.02f;

		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public long frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLevel;
		internal static bool loading;
		internal static double time;
		static long frameCount;

		/// <summary>Set by Application.Quit: the host ends.</summary>
		public static bool quit;

		public static event Action<string> LevelLoaded;

		/// <summary>Every object of the scene, active or not, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// Destroys the objects left, and forgets every scene, prefab and time, as at the program's
		/// start.
		/// </summary>
		public static void Reset()
		{
			Unload();
			prefabs.Clear();
			scenes.Clear();
			LevelLoaded = null;
			pendingLevel = null;
			quit = false;
			time = 0;
			frameCount = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Input.mousePosition = new Vector3(0, 0, 0);
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Takes the object and its children out of the scene and keeps it for Resources.Load.</summary>
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			Remove(prefab);
			prefabs[name] = prefab;
		}

		/// <summary>One frame: level, Awake and Start, Update, coroutines, movement, destruction, time.</summary>
		public static void Frame()
		{
			LoadPending();
			RunStarts();
			Time.deltaTime = FrameLength * Time.timeScale;
			foreach (MonoBehaviour script in scripts.ToList())
			{
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
				{
					Call(script, "Update", null);
				}
			}
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (r.resumeAt < 0 ? r.frame < frameCount : time >= r.resumeAt - 1e-6)
				{
					Step(r);
				}
			}
			foreach (GameObject g in objects.ToList())
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.components)
					{
						if (c is NavMeshAgent)
						{
							((NavMeshAgent)c).Move(Time.deltaTime);
						}
						if (c is Rigidbody)
						{
							((Rigidbody)c).Move(Time.deltaTime);
						}
					}
				}
			}
			foreach (GameObject g in destroyed.ToList())
			{
				g.transform.parent = null;
				foreach (GameObject child in Remove(g))
				{
					child.removed = true;
				}
			}
			destroyed.Clear();
			time += Time.deltaTime;
			frameCount++;
		}

		/// <summary>Builds the pending level, if any, after destroying every object of the scene.</summary>
		public static void LoadPending()
		{
			if (pendingLevel == null)
			{
				return;
			}
			string level = pendingLevel;
			pendingLevel = null;
			Unload();
			if (!scenes.ContainsKey(level))
			{
				Console.WriteLine("Level '" + level + "' couldn't be loaded.");
				return;
			}
			loading = true;
			scenes[level]();
			loading = false;
			Application.loadedLevelName = level;
			if (LevelLoaded != null)
			{
				LevelLoaded(level);
			}
			AwakePending();
		}

		/// <summary>Every object of the scene is destroyed, and its woken scripts get OnDestroy.</summary>
		static void Unload()
		{
			SendDestroy(scripts);
			foreach (GameObject g in objects)
			{
				g.removed = true;
			}
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			destroyed.Clear();
		}

		/// <summary>OnDestroy goes to the scripts that have woken, as Unity sends it.</summary>
		static void SendDestroy(IEnumerable<MonoBehaviour> leaving)
		{
			foreach (MonoBehaviour script in leaving.Where(s => s.awoken).ToList())
			{
				Call(script, "OnDestroy", null);
			}
		}

		/// <summary>Runs the pending Awake and Start of every active script.</summary>
		public static void RunStarts()
		{
			AwakePending();
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour script in scripts.ToList())
				{
					if (!script.started && script.awoken && script.enabled && script.gameObject.activeInHierarchy)
					{
						script.started = true;
						Call(script, "Start", null);
						any = true;
					}
				}
			}
		}

		internal static void AwakePending()
		{
			foreach (MonoBehaviour script in scripts.ToList())
			{
				if (!script.awoken && script.gameObject.activeInHierarchy)
				{
					script.awoken = true;
					Call(script, "Awake", null);
				}
			}
		}

		internal static void Attach(GameObject g, Component component)
		{
			component.gameObject = g;
			g.components.Add(component);
			if (component is MonoBehaviour && objects.Contains(g))
			{
				scripts.Add((MonoBehaviour)component);
			}
		}

		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component added = (Component)Activator.CreateInstance(c.GetType());
				Attach(copy, added);
				copies[c] = added;
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		static List<GameObject> Remove(GameObject root)
		{
			List<GameObject> hierarchy = Hierarchy(root).ToList();
			SendDestroy(scripts.Where(s => hierarchy.Contains(s.gameObject)));
			objects.RemoveAll(hierarchy.Contains);
			scripts.RemoveAll(s => hierarchy.Contains(s.gameObject));
			return hierarchy;
		}

		static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
			{
				foreach (GameObject g in Hierarchy(child.gameObject))
				{
					yield return g;
				}
			}
		}

		/// <summary>Resumes a coroutine to its next yield and notes when it is due again.</summary>
		internal static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait == null ? -1 : time + wait.seconds;
			r.frame = frameCount;
		}

		/// <summary>Calls a script's method by name, printing what it throws, as Unity's console does.</summary>
		internal static bool Call(MonoBehaviour script, string methodName, object value)
		{
			(Type, string) key = (script.GetType(), methodName);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				method = key.Item1.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				methods[key] = method;
			}
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
			return true;
		}
	}
}
