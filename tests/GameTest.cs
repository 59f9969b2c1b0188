using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: Game resets the engine, and the game's own statics are reset
/// here. Points are those of the 800 x 480 screen.
/// </summary>
public abstract class GameTest
{
	protected Game Game;

	protected GameTest()
	{
		Start();
	}

	/// <summary>
	/// answers are the phone's NAME=VALUE answers.
	/// </summary>
	protected void Start(params string[] answers)
	{
		JukeboxScript.instance = null;
		MainScript.InterstitialRequested = false;
		MainScript.ShowInterstitialAfterPlayIsPressed = false;
		MainScript.InterstitialShownAfterPlayIsPressed = false;
		Game = new Game(answers);
	}

	protected static T Find<T>(string objectName) where T : Component
	{
		return GameObject.Find(objectName).GetComponent<T>();
	}

	protected int Reported(string line)
	{
		return Game.Reports.Count(report => report == line);
	}

	protected bool Shows(string drawing)
	{
		return Game.Screen().Any(line => line.StartsWith(drawing));
	}

	/// <summary>
	/// Play, then Levels, then the first level.
	/// </summary>
	protected void PlayFirstLevel()
	{
		Game.Click(200, 140);
		Game.Click(200, 180);
		Game.Click(220, 120);
	}

	/// <summary>
	/// All four wheels enter the target slot, with no frame after.
	/// </summary>
	protected void EnterAllFourWheels()
	{
		foreach (string tag in Scenes.WheelColliderTags)
			Game.Enter(tag);
	}

	protected void ParkStopped()
	{
		EnterAllFourWheels();
		Game.Wait(Engine.Step);
	}
}
