/*
 * Plays the racing scene and the Results scene through simulated clicks, touches and wheel trigger
 * contacts, then checks time scale, audio, drawn screen lines and stored player prefs. The
 * constructor starts track 0 for every test. ShowResults skips racing: it writes the static
 * results fields and loads Results directly, so the star and progress rules can be checked for any
 * track and time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	public LevelTests()
	{
		PlayFirstLevel();
	}

	void ShowResults(int track, float raceTime, bool completed)
	{
		PlayerPrefs.SetInt("ChosenTrack", track);
		LapTimeManagerScript.ResultsRaceTime = raceTime;
		LapTimeManagerScript.ResultsMoneyEarned = 2000;
		LapTimeManagerScript.LevelCompleted = completed;
		Engine.LoadScene("Results");
	}

	[Fact]
	public void PauseFreezesTimeAndAudioAndBackRestoresThem()
	{
		// (760, 40) toggles pause. The third click pauses again, so leaving through (690, 40)
		// happens while paused and must still restore time and audio.
		Game.Click(760, 40);
		Game.Wait(Engine.Step);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Shows("DrawTexture GamePaused"));
		Game.Click(760, 40);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Game.Click(760, 40);
		Game.Click(690, 40);
		Assert.Equal("SelectLevel", Game.Scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void PauseIsRefusedOnceTheResultsLoadBegan()
	{
		EnterAllFourWheels();
		// The four wheel contacts have already begun loading Results, so this pause click must not
		// freeze time.
		Game.Click(760, 40);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Results", Game.Scene);
	}

	[Fact]
	public void WheelTurnsWithTheDragEasesBackAndPedalsAreRead()
	{
		TouchInputScript input = Find<TouchInputScript>("TouchInput");
		// Grabbing the top at (144, 216) and dragging to (244, 116) is a quarter turn around (144,
		// 116): 90 degrees, and 90 / 360 gives the 0.25 ratio.
		Game.Touch(144, 216);
		Game.Touch(244, 116);
		Assert.Equal(0.25f, input.TurningRatio, 3);
		Assert.True(Shows("DrawTexture Wheel512x512 (16, 236, 256, 256) rotated 90"));
		Game.Touch(620, 50, 730, 50);
		Assert.True(input.BrakePedalTouched && input.GasPedalTouched);
		Game.Touch();
		Assert.False(input.BrakePedalTouched || input.GasPedalTouched);
		// Once released, the wheel eases back to rest within 2 seconds. A new touch that does not
		// start at the top leaves it there.
		Game.Wait(2);
		Assert.InRange(input.TurningRatio, 0, 0.0001f);
		Game.Touch(244, 116);
		Assert.InRange(input.TurningRatio, 0, 0.0001f);
	}

	[Fact]
	public void FirstGrabAwayFromTheTopDoesNotTurnTheWheel()
	{
		Game.Touch(244, 116);
		Assert.Equal(0, Find<TouchInputScript>("TouchInput").TurningRatio);
	}

	[Fact]
	public void WheelStopsAtOneTurn()
	{
		// The points make five quarter-turns, 450 degrees of drag, yet the wheel is held at 360
		// degrees and a ratio of 1.
		foreach (float[] point in new[] { new[] { 144f, 216 }, new[] { 244f, 116 }, new[] { 145f, 16 }, new[] { 44f, 116 }, new[] { 144f, 216 }, new[] { 244f, 116 } })
			Game.Touch(point);
		Assert.Equal(360, Find<TouchInputScript>("TouchInput").RotationAngleInDegrees);
		Assert.Equal(1, Find<TouchInputScript>("TouchInput").TurningRatio);
	}

	[Fact]
	public void CameraIconsSetTheAngleAndTheCameraFollowsTheCar()
	{
		Transform car = GameObject.Find("Car0").transform;
		car.position = new Vector3(10, 0, 20);
		car.eulerAngles = new Vector3(0, 90, 0);
		// The car faces +x. The top view sits 10 above it looking straight down, and the chase
		// view sits 8.7 behind it on x and 5 up, pitched 30 degrees.
		Game.Touch(100, 430);
		Assert.Equal(CameraScript.Angle1, Find<CameraScript>("Main Camera").x);
		Assert.True(Shows("Camera at (10, 10, 20) turned (90, 90, 0)"));
		Game.Touch(40, 430);
		Assert.True(Shows("Camera at (1.3, 5, 20) turned (30, 90, 0)"));
	}

	[Fact]
	public void ParkingStoppedInTheSlotSoundsTheHornAndCompletesTheLevel()
	{
		// Reaching the slot while still moving does not finish the race. Only once speed is zero
		// and a step has run does the horn sound, once.
		Game.Speed(2, 0, 0);
		ParkStopped();
		Assert.False(LapTimeManagerScript.RaceFinishedForPlayer);
		Game.Speed(0, 0, 0);
		Game.Wait(Engine.Step);
		Assert.Equal(1, Reported("Sound HornSoundAudioSource"));
		Assert.True(LapTimeManagerScript.RaceFinishedForPlayer && LapTimeManagerScript.LevelCompleted);
	}

	[Fact]
	public void ParkingNeedsAllFourWheelsInside()
	{
		// One wheel leaves just as the last one enters, so all four are never inside together.
		Game.Enter("ColliderLeftFront");
		Game.Enter("ColliderLeftRear");
		Game.Enter("ColliderRightFront");
		Game.Wait(0.1f);
		Game.Enter("ColliderRightRear");
		Game.Exit("ColliderLeftRear");
		Game.Wait(0.1f);
		Assert.False(LapTimeManagerScript.RaceFinishedForPlayer);
		Assert.Equal("0", Game.Scene);
	}

	[Fact]
	public void RaceTimeSkipsThePauseAndIsStoredWithTheMoneyForResults()
	{
		// The paused second is not counted, giving 2.02 and 1980 money. Retry must then clear all
		// three static race flags.
		Game.Wait(2);
		Game.Click(760, 40);
		Game.Wait(1);
		Game.Click(760, 40);
		ParkStopped();
		Assert.Equal(2.02f, LapTimeManagerScript.ResultsRaceTime, 3);
		Assert.Equal(1980, LapTimeManagerScript.ResultsMoneyEarned);
		Assert.Equal("Results", Game.Scene);
		Game.Click(230, 340);
		Assert.False(LapTimeManagerScript.RaceFinishedForPlayer || LapTimeManagerScript.LevelCompleted || LapTimeManagerScript.LoadResultsSceneCalled);
	}

	[Fact]
	public void ResultsShowTheTimeStarsAndSaveProgressWithCappedMoney()
	{
		Game.Wait(15.05f);
		ParkStopped();
		Game.Wait(Engine.Step);
		Assert.Equal(new[] { "Number0", "Number10", "Number1", "Number5", "Number10", "Number0" },
			Game.Screen().Where(line => line.StartsWith("DrawTexture Number")).Select(line => line.Split(' ')[1]));
		Assert.True(Shows("DrawTexture RankingStars2"));
		Assert.True(Shows("DrawTexture Result1"));
		Assert.Equal(1500, Find<ResultsScript>("Results").MoneyEarned);
		Assert.Equal(0, PlayerPrefs.GetInt("HighestLevelPassed", -1));
		Assert.Equal(2, PlayerPrefs.GetInt("NumberOfStarsAtLevel0", 0));
	}

	[Theory]
	[InlineData(14f, true, 3)]
	[InlineData(21f, true, 2)]
	[InlineData(21.5f, true, 1)]
	[InlineData(5f, false, 0)]
	public void StarsFollowTheTracksTargetTimeAndNoneWhenNotCompleted(float raceTime, bool completed, int stars)
	{
		// On track 0, 14 s earns three stars, 21 s two and 21.5 s one. An unfinished race gets no
		// stars, no money and no progress.
		ShowResults(0, raceTime, completed);
		Assert.Equal(stars, Find<ResultsScript>("Results").NumberOfStars);
		Assert.Equal(completed ? 1500 : 0, Find<ResultsScript>("Results").MoneyEarned);
		Assert.Equal(completed ? 0 : -1, PlayerPrefs.GetInt("HighestLevelPassed", -1));
	}

	[Fact]
	public void ProgressAndBestStarsAreOnlyEverRaised()
	{
		// A slow replay of track 3 keeps level 5 and three stars. A run on track 7 raises both.
		PlayerPrefs.SetInt("HighestLevelPassed", 5);
		PlayerPrefs.SetInt("NumberOfStarsAtLevel3", 3);
		ShowResults(3, 100, true);
		Assert.Equal(5, PlayerPrefs.GetInt("HighestLevelPassed", -1));
		Assert.Equal(3, PlayerPrefs.GetInt("NumberOfStarsAtLevel3", 0));
		ShowResults(7, 20, true);
		Assert.Equal(7, PlayerPrefs.GetInt("HighestLevelPassed", -1));
		Assert.Equal(3, PlayerPrefs.GetInt("NumberOfStarsAtLevel7", 0));
	}

	[Fact]
	public void ResultsRetryReloadsTheTrackAndMenuShowsTheBannerAndLevels()
	{
		ShowResults(4, 10, true);
		Game.Click(230, 340);
		Assert.Equal("4", Game.Scene);
		ShowResults(4, 10, true);
		Game.Click(550, 340);
		Assert.Equal("SelectLevel", Game.Scene);
		Assert.Equal("AdMob hideBanner False", Game.Reports[Game.Reports.Count - 3]);
	}
}
