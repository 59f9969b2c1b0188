/*
 * Checks the main menu scene: its buttons, the consent banner and how device answers decide it,
 * the rotating promo tile, ad calls and the jukebox that persists across scenes. The theory passes
 * device answers to Start as name=value strings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void PlayLoadsPreSelectLevelWithClickSoundAndOverlay()
	{
		Game.Click(200, 140);
		Assert.Equal(1, Reported("Sound ClickSoundAudioSource"));
		Assert.True(Shows("Box TextureLoadingScreen"));
		Assert.Equal("PreSelectLevel", Game.Scene);
	}

	[Fact]
	public void RateOpensTheStorePageAndIsSaved()
	{
		Game.Click(200, 200);
		Assert.Equal(1, Reported("OpenURL " + MainScript.RateAddress));
		Assert.Equal(1, PlayerPrefs.GetInt("RateButtonIsPressed", 0));
	}

	[Fact]
	public void CreditsWindowShowsItsTextUntilOk()
	{
		Game.Click(200, 260);
		Assert.True(Shows("Label Programming and design:"));
		Game.Click(390, 320);
		Game.Wait(Engine.Step);
		Assert.False(Shows("Window SkinCreditsWindow"));
		Assert.Equal("Main", Game.Scene);
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Game.Click(200, 320);
		Assert.True(Game.Quit);
	}

	[Fact]
	public void ConsentBannerDetailsKeepItAndOkHidesItForGood()
	{
		// The details button opens the policy page but leaves the banner up. Only OK hides it, and
		// showCookieDialog stays false afterwards.
		Game.Click(690, 12);
		Assert.Equal(1, Reported("OpenURL http://www.google.com/intl/en/policies/privacy/partners/"));
		Game.Wait(Engine.Step);
		Assert.True(Shows("Window SkinCookieWindow.window"));
		Game.Click(760, 12);
		Game.Wait(Engine.Step);
		Assert.False(Shows("Window SkinCookieWindow.window"));
		Assert.False(Find<MainScript>("MainMenu").showCookieDialog());
	}

	/// <summary>
	/// A non-US SIM shows the banner. A US SIM on phone type 1 still shows it when the network is
	/// fr or the zone is Europe/Berlin. With type 2 the network answer is ignored and the New York
	/// zone hides it. A missing SIM answer or a UTC zone shows it.
	/// </summary>
	[Theory]
	[InlineData("getSimCountryIso=de", true)]
	[InlineData("getSimCountryIso=us getPhoneType=1 getNetworkCountryIso=fr getID=America/New_York", true)]
	[InlineData("getSimCountryIso=us getPhoneType=2 getNetworkCountryIso=fr getID=America/New_York", false)]
	[InlineData("getSimCountryIso=us getPhoneType=1 getNetworkCountryIso=us getID=Europe/Berlin", true)]
	[InlineData("getSimCountryIso=us getPhoneType=1 getNetworkCountryIso=us getID=America/New_York", false)]
	[InlineData("getPhoneType=1 getNetworkCountryIso=us getID=America/New_York", true)]
	[InlineData("getSimCountryIso=us getPhoneType=1 getNetworkCountryIso=us getID=UTC", true)]
	public void ConsentBannerIsDecidedFromSimNetworkUnlessCdmaThenTimeZone(string answers, bool shown)
	{
		Start(answers.Split(' '));
		Assert.Equal(shown, Find<MainScript>("MainMenu").drawCookieWindow);
	}

	[Fact]
	public void StoredConsentNeverShowsTheBanner()
	{
		Start("getSimCountryIso=de");
		// Stored consent overrides a SIM answer that would otherwise show the banner.
		PlayerPrefs.SetInt("CookiesAccepted", 1);
		Assert.False(Find<MainScript>("MainMenu").showCookieDialog());
	}

	[Fact]
	public void PromoTileStepsEveryFewSecondsJigglesAndOpensTheShownGame()
	{
		MainScript menu = Find<MainScript>("MainMenu");
		// After 0.7 s the tile is drawn tilted 1.7 degrees. After myAdChangingFrequency seconds it
		// steps to the next of three images, and a click opens the address of the image on show.
		// PreSelectLevel keeps its own list and index.
		Game.Wait(0.7f);
		int first = menu.MyAdIndex;
		Assert.True(Shows("DrawTexture MyAdImage" + first + " (584, 105.6, 96, 100.8) rotated 1.7"));
		Game.Wait(menu.myAdChangingFrequency);
		Assert.Equal((first + 1) % 3, menu.MyAdIndex);
		Game.Click(630, 150);
		Assert.Equal(1, Reported("OpenURL " + menu.ListOfMyGameAddresses[menu.MyAdIndex]));

		Game.Click(200, 140);
		PreSelectLevelScript preSelectLevel = Find<PreSelectLevelScript>("PreSelectLevel");
		Game.Click(630, 150);
		Assert.Equal(1, Reported("OpenURL " + preSelectLevel.ListOfMyGameAddresses[preSelectLevel.MyAdIndex]));
	}

	[Fact]
	public void AdsBannerAndOneInterstitialAfterPlay()
	{
		// The banner is created once at start and the first Play shows an interstitial. After Back
		// and Play again, a new one is requested once but the display count stays at one. Entering
		// SelectLevel hides the banner.
		Assert.Equal(1, Reported("AdMob createBanner YOUR_ADMOB_BANNER_ID smartBanner BottomCenter"));
		Game.Click(200, 140);
		Assert.Equal(1, Reported("AdMob displayInterstital"));
		Game.Click(200, 300);
		Game.Click(200, 140);
		Assert.Equal(1, Reported("AdMob requestInterstital YOUR_ADMOB_INTERSTITIAL_ID"));
		Assert.Equal(1, Reported("AdMob displayInterstital"));
		Game.Click(200, 180);
		Assert.Equal("AdMob hideBanner False", Game.Reports.Last());
	}

	[Fact]
	public void MenuMusicLoopsFadesInAndIsKeptAcrossScenes()
	{
		// The music loops and fades in, near half volume at 0.5 s and full at 1.5 s. Across scenes
		// the same single jukebox keeps playing and is started only once.
		JukeboxScript jukebox = JukeboxScript.instance;
		Assert.True(jukebox.AudioSourceMenuBackgroundMusic.loop);
		Game.Wait(0.5f);
		Assert.InRange(jukebox.AudioSourceMenuBackgroundMusic.volume, 0.4f, 0.6f);
		Game.Wait(1);
		Assert.Equal(jukebox.MaxBackgroundMusicVolume, jukebox.AudioSourceMenuBackgroundMusic.volume);
		Game.Click(200, 140);
		Game.Click(200, 300);
		Assert.Same(jukebox, JukeboxScript.instance);
		Assert.True(jukebox.AudioSourceMenuBackgroundMusic.isPlaying);
		Assert.Equal(1, Reported("Sound Jukebox"));
		Assert.Single(Engine.Objects, gameObject => gameObject.name == "Jukebox");
	}
}
