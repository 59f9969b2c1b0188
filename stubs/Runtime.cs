// Stand-in for the Unity engine (UnityEngine): screen, time, application, input, saved
// preferences, audio and resources, as the game's scripts and the host call them. PlayerPrefs are
// kept in memory; a sound is reported each time it plays and is not heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Application
	{
		public static RuntimePlatform platform;

		public static bool isLoadingLevel
		{
			get { return Engine.LevelToLoad != null; }
		}

		/// <summary>
		/// The scene loads at the end of the frame; an unknown name is reported and nothing loads.
		/// </summary>
		public static void LoadLevel(string name)
		{
			if (Engine.Scenes.ContainsKey(name))
				Engine.LevelToLoad = name;
			else
				Engine.Report("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		public static void OpenURL(string url)
		{
			Engine.Report("OpenURL " + url);
		}

		public static void Quit()
		{
			Engine.Report("Quit");
			Engine.Quit = true;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}
	}

	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> Ints = new SortedDictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Ints[key] = value;
		}

		public static void DeleteAll()
		{
			Ints.Clear();
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool loop;

		// A sound that does not loop ends with its frame.
		public bool isPlaying { get; internal set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Report("Sound " + gameObject.name);
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Resources
	{
		/// <summary>
		/// The placeholder PNG under Resources beside the program, else null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			return new Texture2D(1, 1) { name = Path.GetFileName(path) };
		}
	}
}
