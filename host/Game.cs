// The start: plays Unity's part for the game on an 800 x 480 Android phone. It builds the scenes,
// loads "Main" and runs frames for the host's commands; the tests drive the same methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Game
{
	public List<string> Reports = new List<string>();

	/// <summary>
	/// answers are the phone's NAME=VALUE answers to the game's Java calls; print gets each report
	/// as it comes.
	/// </summary>
	public Game(string[] answers, Action<string> print = null)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.Reported = line =>
		{
			Reports.Add(line);
			if (print != null)
				print(line);
		};
		Application.platform = RuntimePlatform.Android;
		UnityEngine.Screen.width = 800;
		UnityEngine.Screen.height = 480;
		// Android's own constants, unless the arguments give others.
		AndroidJavaObject.Answers["TELEPHONY_SERVICE"] = "phone";
		AndroidJavaObject.Answers["PHONE_TYPE_CDMA"] = "2";
		foreach (string answer in answers)
			AndroidJavaObject.Answers[answer.Split('=')[0]] = answer.Substring(answer.IndexOf('=') + 1);
		Scenes.Register();
		Engine.LoadScene("Main");
	}

	public string Scene
	{
		get { return Engine.SceneName; }
	}

	public bool Quit
	{
		get { return Engine.Quit; }
	}

	/// <summary>
	/// A click at that GUI point, counted from the top-left, then one frame.
	/// </summary>
	public void Click(float x, float y)
	{
		Engine.Frame(new Vector2(x, y));
	}

	/// <summary>
	/// Fingers held from now on at the X Y pairs, counted from the bottom-left; none lifts them.
	/// Then one frame.
	/// </summary>
	public void Touch(params float[] points)
	{
		Input.touches = new UnityEngine.Touch[points.Length / 2];
		for (int i = 0; i < Input.touches.Length; i++)
			Input.touches[i].position = new Vector2(points[2 * i], points[2 * i + 1]);
		Engine.Frame();
	}

	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.Step) && !Quit; i++)
			Engine.Frame();
	}

	/// <summary>
	/// The car's wheel collider with that tag enters the target slot.
	/// </summary>
	public void Enter(string tag)
	{
		GameObject.Find("TargetSlot").SendMessage("OnTriggerEnter", GameObject.Find(tag).GetComponent<Collider>());
	}

	public void Exit(string tag)
	{
		GameObject.Find("TargetSlot").SendMessage("OnTriggerExit", GameObject.Find(tag).GetComponent<Collider>());
	}

	public void Speed(float x, float y, float z)
	{
		GameObject.Find("Car0").rigidbody.velocity = new Vector3(x, y, z);
	}

	/// <summary>
	/// What the last frame drew, then the GUITextures, whose rects count from the bottom-left, and
	/// where the camera is.
	/// </summary>
	public IEnumerable<string> Screen()
	{
		foreach (GUI.Drawing drawing in GUI.Drawn)
			yield return drawing.ToString();
		foreach (GameObject gameObject in Engine.Objects)
		{
			GUITexture texture = gameObject.GetComponent<GUITexture>();
			if (texture != null)
				yield return string.Format("GUITexture {0} ({1:0.#}, {2:0.#}, {3:0.#}, {4:0.#}) from the bottom-left", gameObject.name,
					texture.ScreenRect.x, texture.ScreenRect.y, texture.ScreenRect.width, texture.ScreenRect.height);
			if (gameObject.name == "Main Camera")
				yield return string.Format("Camera at ({0:0.#}, {1:0.#}, {2:0.#}) turned ({3:0.#}, {4:0.#}, {5:0.#})", gameObject.transform.position.x, gameObject.transform.position.y,
					gameObject.transform.position.z, gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
		}
	}

	public IEnumerable<string> Prefs()
	{
		return PlayerPrefs.Ints.Select(pref => pref.Key + " = " + pref.Value);
	}
}
