// Stand-in for the Unity engine (UnityEngine): its objects, components, messages, frames,
// coroutines and scene loads, as the game's scripts and the host call them. Not the engine: no
// rendering, and no physics but a body moving at its velocity. Engine is the stand-in's own part,
// the loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool Destroyed;

		// As in Unity, a destroyed object is equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aIsNull = (object)a == null || a.Destroyed;
			bool bIsNull = (object)b == null || b.Destroyed;
			if (aIsNull || bIsNull)
				return aIsNull == bIsNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object target)
		{
			GameObject gameObject = target as GameObject;
			if (gameObject == null)
			{
				target.Destroyed = true;
				return;
			}
			gameObject.Destroyed = true;
			foreach (Component component in gameObject.Components)
				component.Destroyed = true;
			Engine.Objects.Remove(gameObject);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.Kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> Components = new List<Component>();
		internal bool Kept;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.Find(gameObject => gameObject.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			Components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return Components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in Components.ToArray())
				Engine.Send(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public GUITexture guiTexture
		{
			get { return gameObject.GetComponent<GUITexture>(); }
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class WaitForSeconds
	{
		internal float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	/// <summary>
	/// The stand-in's loop: scenes that the host builds, frames, coroutines and the reports (sounds,
	/// addresses opened, ads, scene loads, errors) that the host prints.
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Action<string> Reported;
		public static string SceneName;
		public static bool Quit;
		public static List<GameObject> Objects = new List<GameObject>();
		internal static string LevelToLoad;
		static List<Routine> Routines = new List<Routine>();
		static int FrameCount;

		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public float Wait;
			public int Frame;
		}

		public static void Report(string line)
		{
			if (Reported != null)
				Reported(line);
		}

		/// <summary>
		/// A fresh engine, as at the start of the program.
		/// </summary>
		public static void Reset()
		{
			Scenes.Clear();
			Objects.Clear();
			Routines.Clear();
			SceneName = LevelToLoad = null;
			Quit = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.touches = new Touch[0];
			PlayerPrefs.DeleteAll();
			AndroidJavaObject.Answers.Clear();
			AdMobAndroid.InterstitialReady = false;
		}

		/// <summary>
		/// Destroys the objects not kept by DontDestroyOnLoad, builds the named scene and sends Awake
		/// to its objects in the order they were made.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject gameObject in Objects.ToArray())
				if (!gameObject.Kept)
					Object.Destroy(gameObject);
			int first = Objects.Count;
			SceneName = name;
			Report("Scene " + name);
			Scenes[name]();
			foreach (GameObject gameObject in Objects.GetRange(first, Objects.Count - first))
				foreach (Component component in gameObject.Components.ToArray())
					if (component != null)
						Send(component, "Awake");
		}

		/// <summary>
		/// One frame; a click is the GUI point clicked in it. A pass before the clicked one finds the
		/// windows, which take the clicks that fall inside them.
		/// </summary>
		public static void Frame(Vector2? click = null)
		{
			FrameCount++;
			Time.deltaTime = Step * Time.timeScale;
			if (Time.deltaTime > 0)
				SendAll("FixedUpdate");
			foreach (GameObject gameObject in Objects)
				foreach (Rigidbody body in gameObject.Components.FindAll(component => component is Rigidbody))
				{
					gameObject.transform.position.x += body.velocity.x * Time.deltaTime;
					gameObject.transform.position.y += body.velocity.y * Time.deltaTime;
					gameObject.transform.position.z += body.velocity.z * Time.deltaTime;
				}
			SendAll("Update");
			foreach (Routine routine in Routines.ToArray())
			{
				if (routine.Owner == null)
					Routines.Remove(routine);
				else if (routine.Frame < FrameCount && (routine.Wait -= Time.deltaTime) <= 0.0001f)
					Resume(routine);
			}
			SendAll("LateUpdate");
			GUI.Windows.Clear();
			if (click != null)
			{
				GUI.Layout = true;
				SendAll("OnGUI");
				GUI.Layout = false;
			}
			GUI.Drawn.Clear();
			GUI.Click = click;
			SendAll("OnGUI");
			GUI.Click = null;
			foreach (GameObject gameObject in Objects)
				foreach (AudioSource source in gameObject.Components.FindAll(component => component is AudioSource))
					if (!source.loop)
						source.isPlaying = false;
			if (LevelToLoad != null)
			{
				string name = LevelToLoad;
				LevelToLoad = null;
				LoadScene(name);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { Owner = owner, Body = body };
			Routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			bool running;
			try
			{
				running = routine.Body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e.GetType().Name + ": " + e.Message);
				running = false;
			}
			if (!running)
			{
				Routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
			routine.Wait = wait == null ? 0 : wait.Seconds;
			routine.Frame = FrameCount;
		}

		static void SendAll(string methodName)
		{
			foreach (GameObject gameObject in Objects.ToArray())
				foreach (Component component in gameObject.Components.ToArray())
				{
					GUI.Rotation = 0;
					if (component != null)
						Send(component, methodName);
				}
		}

		/// <summary>
		/// Calls the message by name, public or not, and reports what it throws, as Unity does.
		/// </summary>
		internal static void Send(Component component, string methodName, params object[] args)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null)
				return;
			try
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
