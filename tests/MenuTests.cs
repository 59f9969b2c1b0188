/*
 * Exercises PreSelectLevel, Options and SelectLevel, which the constructor's Play click reaches
 * from Main, and checks scene changes, saved settings, level locking, stars and the rate pop-up
 * schedule. VisitSelectLevel waits one step so the GUI is drawn before the screen is read.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	public MenuTests()
	{
		Game.Click(200, 140);
	}

	void VisitSelectLevel()
	{
		Game.Click(200, 180);
		Game.Wait(Engine.Step);
	}

	[Fact]
	public void PreSelectLevelButtonsLoadTheirScenes()
	{
		// (200, 180) leads to SelectLevel, (200, 240) to Options and (200, 300) to Main. The back
		// buttons (700, 360) and (530, 320) return to PreSelectLevel.
		Game.Click(200, 180);
		Assert.True(Shows("Box TextureLoadingScreen"));
		Assert.Equal("SelectLevel", Game.Scene);
		Game.Click(700, 360);
		Game.Click(200, 240);
		Assert.Equal("Options", Game.Scene);
		Game.Click(530, 320);
		Game.Click(200, 300);
		Assert.Equal("Main", Game.Scene);
	}

	[Fact]
	public void OptionsMusicFlipsTheSettingFaceAndMusic()
	{
		Game.Click(200, 240);
		// Each press flips MusicOn, the button face and the music. A step must run before the new
		// face is shown.
		Game.Click(360, 150);
		Game.Wait(Engine.Step);
		Assert.True(Shows("Button StyleButtonMusic TextureOffImage"));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
		Assert.False(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying);
		Game.Click(360, 150);
		Game.Wait(Engine.Step);
		Assert.True(Shows("Button StyleButtonMusic TextureOnImage"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn", 0));
		Assert.True(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying);
	}

	[Fact]
	public void OptionsSoundOffSilencesEveryClick()
	{
		Game.Click(200, 240);
		// With sound off, clicks through Options back, Main and Rate add no click sounds, and SFX
		// is saved as 0.
		Game.Click(360, 210);
		Game.Wait(Engine.Step);
		Assert.True(Shows("Button StyleButtonSound TextureOffImage"));
		int clicks = Reported("Sound ClickSoundAudioSource");
		Game.Click(530, 320);
		Game.Click(200, 300);
		Game.Click(200, 200);
		Assert.Equal(clicks, Reported("Sound ClickSoundAudioSource"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFX", 1));
	}

	[Fact]
	public void OptionsSteeringSavesTheChoiceAndTiltMovesTheBrakeLeft()
	{
		Game.Click(200, 240);
		Game.Wait(Engine.Step);
		Assert.True(Shows("Button StyleButtonWheel TextureWheelOn"));
		// Tilt is saved and moves the brake button left. A touch at (70, 50) then presses the
		// brake while (730, 50) still presses gas, and Wheel at (420, 270) restores the setting.
		Game.Click(360, 270);
		Game.Wait(Engine.Step);
		Assert.True(Shows("Button StyleButtonTilt TextureTiltOn"));
		Assert.True(Shows("Button StyleButtonWheel TextureWheelOff"));
		Assert.Equal(SteeringModeType.Tilt, PlayerPrefs.GetInt("Steering", -1));
		Game.Click(530, 320);
		Game.Click(200, 180);
		Game.Click(220, 120);
		Assert.True(Shows("GUITexture ButtonBrake (24, 4.8, 100, 100)"));
		Game.Touch(70, 50, 730, 50);
		Assert.True(Find<TouchInputScript>("TouchInput").BrakePedalTouched);
		Assert.True(Find<TouchInputScript>("TouchInput").GasPedalTouched);

		Game.Click(690, 40);
		Game.Click(700, 360);
		Game.Click(200, 240);
		Game.Click(420, 270);
		Game.Wait(Engine.Step);
		Assert.True(Shows("Button StyleButtonTilt TextureTiltOff"));
		Assert.True(Shows("Button StyleButtonWheel TextureWheelOn"));
		Assert.Equal(SteeringModeType.Wheel, PlayerPrefs.GetInt("Steering", -1));
	}

	[Fact]
	public void OptionsBackLoadsPreSelectLevel()
	{
		Game.Click(200, 240);
		Game.Click(530, 320);
		Assert.Equal("PreSelectLevel", Game.Scene);
	}

	[Fact]
	public void SelectLevelShowsStarsAndOpensPassedLevelsAndTheNext()
	{
		// With level 0 passed at two stars, (310, 120) opens the next level and saves it as
		// ChosenTrack, while (400, 120) stays locked.
		PlayerPrefs.SetInt("HighestLevelPassed", 0);
		PlayerPrefs.SetInt("NumberOfStarsAtLevel0", 2);
		VisitSelectLevel();
		Assert.True(Shows("DrawTexture Level1 (192, 96, 64, 62.4)"));
		Assert.True(Shows("DrawTexture RatingStars2 (188, 139.2, 72, 24)"));
		Assert.True(Shows("DrawTexture Level17 (280, 312, 64, 62.4)"));
		Game.Click(400, 120);
		Assert.Equal("SelectLevel", Game.Scene);
		Game.Click(310, 120);
		Assert.Equal("1", Game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("ChosenTrack", -1));
	}

	[Fact]
	public void SelectLevelOpensOnlyLevelZeroAtFirstAndBackLeaves()
	{
		VisitSelectLevel();
		// With nothing passed, only (220, 120) loads a level.
		Game.Click(310, 120);
		Assert.Equal("SelectLevel", Game.Scene);
		Game.Click(700, 360);
		Assert.Equal("PreSelectLevel", Game.Scene);
		VisitSelectLevel();
		Game.Click(220, 120);
		Assert.Equal("0", Game.Scene);
	}

	[Fact]
	public void RatePopUpNotNowHidesItForThisVisitAndRateEndsItForGood()
	{
		// A counter of 5 makes this visit show the pop-up, and Not now hides it for this visit
		// only. From 11 it shows again; Rate closes it and the counter then stays at 12.
		PlayerPrefs.SetInt("RateMenuShownCounter", 5);
		VisitSelectLevel();
		Assert.True(Shows("Window SkinRateWindow.window"));
		Game.Click(450, 300);
		Game.Wait(Engine.Step);
		Assert.False(Shows("Window SkinRateWindow.window"));

		PlayerPrefs.SetInt("RateMenuShownCounter", 11);
		Game.Click(700, 360);
		VisitSelectLevel();
		Game.Click(330, 300);
		Assert.Equal(1, Reported("OpenURL " + MainScript.RateAddress));
		Assert.Equal("SelectLevel", Game.Scene);
		Game.Wait(Engine.Step);
		Assert.False(Shows("Window SkinRateWindow.window"));
		Game.Click(700, 360);
		VisitSelectLevel();
		Assert.Equal(12, PlayerPrefs.GetInt("RateMenuShownCounter", 0));
	}

	[Fact]
	public void RatePopUpShowsOnEverySixthVisitOnly()
	{
		// Over twelve visits the pop-up shows exactly when the visit number is a multiple of
		// RatePoppingFrequency.
		for (int visit = 1; visit <= 12; visit++)
		{
			VisitSelectLevel();
			Assert.Equal(visit % MainScript.RatePoppingFrequency == 0, Shows("Window SkinRateWindow.window"));
			Game.Click(700, 360);
		}
	}
}
