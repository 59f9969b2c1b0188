using UnityEngine;

/// <summary>
/// Counts the race time of a level. Once TargetSlotScript reports the race finished, it stores the
/// time and the money earned for ResultsScript and loads the Results scene, once only.
/// </summary>
public class LapTimeManagerScript : MonoBehaviour
{
	public static bool RaceFinishedForPlayer = false;
	public static bool LevelCompleted = false;
	public static bool LoadResultsSceneCalled = false;
	
	public static float ResultsRaceTime = 0;
	public static int ResultsMoneyEarned = 0;
	
	private float RaceTime = 0;
	
	public void Awake ()
	{
		// The flags are static and outlive the scene, so every level load starts a new race.
		RaceFinishedForPlayer = false;
		LevelCompleted = false;
		LoadResultsSceneCalled = false;
	}
	
	public void Update ()
	{
		if(!RaceFinishedForPlayer)
		{
			// deltaTime is 0 while the game is paused, so the pause is not counted.
			RaceTime += Time.deltaTime;
		}
		else if(!LoadResultsSceneCalled)
		{
			LoadResultsSceneCalled = true;
			
			ResultsRaceTime = RaceTime;
			
			// 2000 less 10 for each whole second, never below 0; e.g. 14.5 s earns 1860.
			ResultsMoneyEarned = 2000 - 10 * (int)RaceTime;
			if(ResultsMoneyEarned < 0) ResultsMoneyEarned = 0;
			
			Application.LoadLevel("Results");
		}
	}
}
