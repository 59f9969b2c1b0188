/*
 * Draws the main menu on each GUI pass with Unity's immediate-mode GUI. It shows background and
 * title art and four buttons: one loads the level-select scene, one opens the store page, one
 * shows a credits window and one quits. It also draws a consent strip and a jiggling
 * cross-promotion tile. OnGUI starts two coroutines, one that advances the tile's index and one
 * that sets its rotation angle; each sets a guard flag before its first yield and clears it at the
 * end, so only one of each runs at a time. Awake runs before any of this: it uses PlayerPrefs and
 * device data to decide whether the consent strip is needed, sets up the ads, adds the
 * promoted-game addresses and fades the menu music in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//The MainScript script is attached to everything displayed on the MainMenu.
[Serializable]
public class MainScript : MonoBehaviour
{
	/// <summary>
	/// Base font size for both pop-up windows; their drawers multiply it by Screen.width / 800.
	/// </summary>
	[NonSerialized]
	public static float FontSizeBasePopUpWindow_MoldPapa = 20;
	[NonSerialized]
	public static float RotationValue = 1.7f;        
	[NonSerialized]
	public static float YieldTime = 0.125f;		

	[NonSerialized]
	public static string RateAddress = "market://details?id=com.telnevo.taxiparkingsimulation";
	[NonSerialized]
	public static bool AskToRate = true;
	[NonSerialized]
	public static int RatePoppingFrequency = 6;				
	[NonSerialized]
	public static string IdBanner = "YOUR_ADMOB_BANNER_ID";
	[NonSerialized]
	public static string IdInterstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
	[NonSerialized]
	public static int InterstitialPoppingFrequency = 1;
	
	//General
	private float sw= 0;
	private float sh= 0;
	
	//Textures
	public Texture TextureBackgroundImage;
	public Texture TextureCarImage;
	public Texture TextureGameNameImage;            
	public Texture TextureLoadingScreen;
	
	//Styles
	public GUIStyle StyleButtonPlay ;
	public GUIStyle StyleButtonRate ;
	public GUIStyle StyleButtonCredits ;
	public GUIStyle StyleButtonQuit ;	
	
	//AudioSources
	public AudioSource ClickSoundAudioSource ;
	
	//CreditsWindow
	bool CreditsButtonIsPressed= false ;
	private Rect CreditsWindowRect ;
	public GUISkin SkinCreditsWindow ;
	
	//Scripts
	public JukeboxScript Jukebox;
	
	//Bools
	private bool IsPressedOnce= false;
	private bool TextureLoadingScreenOn = false;
	private bool ShowMyAd= true;
	
	//MyAd
	public GUIStyle StyleButtonEmpty ;
	public Texture TextureAdHeaderImage;
	public bool CalledJiggleMyAd= false ;
	float RotationAngle= 0;		
	public List<Texture> ListOfMyAdImages= new List<Texture>();
	/// <summary>
	/// Entries pair up by position with ListOfMyAdImages, because the tile's button indexes this
	/// list with MyAdIndex. It must therefore hold at least as many entries as the image list.
	/// Awake appends three addresses after any set in the Inspector.
	/// </summary>
	public List<string> ListOfMyGameAddresses= new List<string>();
	public bool CalledGetMyAdIndex= false ;
	public bool CalledGetMyAdIndexFirstTime= false;		
	public int MyAdIndex ;
	/// <summary>
	/// Seconds GetMyAdIndex holds its guard flag before OnGUI may pick the next tile.
	/// </summary>
	public int myAdChangingFrequency= 4 ;		
	
	//Banner and interstitial
	[NonSerialized]
	public static bool BannerInitAndCreated= false;
	[NonSerialized]
	public static bool InterstitialRequested= false;
	[NonSerialized]
	public static int InterstitialCounter=0;
	[NonSerialized]
	public static bool InterstitialShownAfterPlayIsPressed= false;
	[NonSerialized]
	public static bool ShowInterstitialAfterPlayIsPressed= false;
	
//values in percentage of screen
	[NonSerialized]
	public static float xPosGameNameRatio= 0;
	[NonSerialized]
	public static float yPosGameNameRatio ;
	[NonSerialized]
	public static float xPosCarImageRatio;
	[NonSerialized]
	public static float yPosCarImageRatio;
	[NonSerialized]
	public static float xPosMyAd;
	[NonSerialized]
	public static float yPosMyAd;
	[NonSerialized]
	public static float wMyAd;
	[NonSerialized]
	public static float hMyAd;
	
//cookie
	public bool drawCookieWindow= false;
	bool CookieOkButtonIsPressed= false ;
	bool CookieDetailsButtonIsPressed= false ;
	private Rect CookieWindowRect;
	public GUISkin SkinCookieWindow ;
	public GUISkin SkinCookieWindowDetailsButton ;
	public GUISkin SkinCookieWindowOkButton ;
	
	
	public void OnGUI()  {
	
	// Screen size is read on every pass, so each rectangle below is a fraction of the current
	// resolution.
	sw = UnityEngine.Screen.width ;
	sh = UnityEngine.Screen.height ;
	
	GUI.DrawTexture(new Rect(0,0,sw,sh),TextureBackgroundImage);
	
	xPosGameNameRatio= 0.2f;
	yPosGameNameRatio= 0.03f;
	GUI.DrawTexture(new Rect(sw * xPosGameNameRatio ,sh * yPosGameNameRatio,sw * 0.45f ,sh * 0.4f),TextureGameNameImage);
	
	xPosCarImageRatio= 0.34f;
	yPosCarImageRatio= 0.25f;
	GUI.DrawTexture(new Rect(sw * xPosCarImageRatio ,sh * yPosCarImageRatio,sw * 0.45f ,sh * 0.73f),TextureCarImage);
	
	float ButtonHeightRatio= 0.125f;
	float x_PosRatio= 0.2f;
	float ButtonWidthRatio= 0.14f;
	
		// make a PLAY button. if it is pressed, the PreSelectLevel scene is loaded
		if(GUI.Button(new Rect((sw * x_PosRatio),(sh * 0.24f),(sw * ButtonWidthRatio),(sh * ButtonHeightRatio)),"",StyleButtonPlay))
        {
			// Sound is on unless "SFX" was stored as 0. A click already playing is not restarted.
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			TextureLoadingScreenOn= true;
			ShowInterstitialAfterPlayIsPressed= true;
			
			// The loading box further down is still drawn in this pass, because its flag was set
			// just above.
			Application.LoadLevel("PreSelectLevel");
        }
		
       	// make a RATE button. if it is pressed, the store page of the game is opened
		if(GUI.Button(new Rect((sw * x_PosRatio),(sh * 0.36f),(sw * ButtonWidthRatio),(sh * ButtonHeightRatio)),"",StyleButtonRate))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			PlayerPrefs.SetInt("RateButtonIsPressed",1);
			Application.OpenURL(RateAddress);
        }
		
		// make a CREDITS button. once pressed, some info is displayed about programmer, modeller, artist, testers and ... and musicians
		if(GUI.Button(new Rect((sw * x_PosRatio),(sh * 0.48f),(sw * ButtonWidthRatio),(sh * ButtonHeightRatio)),"",StyleButtonCredits))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			CreditsButtonIsPressed= true ;
        }
		
		// QUIT button
		if(GUI.Button(new Rect((sw * x_PosRatio),(sh * 0.6f),(sw * ButtonWidthRatio),(sh * ButtonHeightRatio)),"",StyleButtonQuit))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			Application.Quit();
        }

	
		//CREDTTS WINDOW
		if (CreditsButtonIsPressed) 
		{
		// Horizontally centred: on a 1000x800 screen the window sits at x 295, y 160, with size
		// 410x464.
		CreditsWindowRect=new Rect((sw / 2) - (sw * 0.205f),(sh / 2) - (sh * 0.3f),(sw * 0.41f), (sh * 0.58f));
		// Window IDs must be unique, so this window uses 0 and the cookie window uses 1. Contents
		// are laid out in window-local coordinates, which is why DrawCreditsWindow sizes
		// everything from CreditsWindowRect.
		CreditsWindowRect= GUI.Window(0,CreditsWindowRect,windowId => DrawCreditsWindow(), "",SkinCreditsWindow.window);
		}
	
		
		//LoadingScreen
		if (TextureLoadingScreenOn)
		{
			// A lower GUI.depth draws this script's GUI in front of scripts with a higher depth.
			GUI.depth = -10;
			GUI.Box(new Rect((Screen.width-TextureLoadingScreen.width)/2,(Screen.height-TextureLoadingScreen.height)/2,TextureLoadingScreen.width,TextureLoadingScreen.height), TextureLoadingScreen);
		}
		// The flag is cleared whenever no level load is in progress.
		if(!Application.isLoadingLevel )
		{ TextureLoadingScreenOn = false; }
		
		
		if (drawCookieWindow)
		{
			// A strip across the top of the screen, 5% of its height.
			CookieWindowRect=new Rect(0,0,sw,sh * 0.05f);
			CookieWindowRect= GUI.Window(1,CookieWindowRect,windowId => DrawCookieWindow(), "",SkinCookieWindow.window);
		}
		
		// The cookie window's buttons only set flags, and those flags are acted on here. Storing
		// "CookiesAccepted" makes showCookieDialog return false on later menu loads.
		if (CookieOkButtonIsPressed)
		{
			drawCookieWindow=false;
			PlayerPrefs.SetInt("CookiesAccepted",1);
			CookieOkButtonIsPressed= false;
		}
	
		if (CookieDetailsButtonIsPressed)
		{
			// Details leaves the strip open and opens the policy page.
			drawCookieWindow=true;
			Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
			CookieDetailsButtonIsPressed= false;
		}
		
		
		//MyAd
		if (ShowMyAd)
        	{      
			xPosMyAd= sw * 0.73f;
			yPosMyAd= sh * 0.22f;
			wMyAd= sw * 0.12f;
			hMyAd= sh * 0.21f;
			
			GUI.DrawTexture(new Rect(xPosMyAd - (sw * 0.02f),yPosMyAd - (sh * 0.13f),(sw * 0.16f),(sh * 0.14f)),TextureAdHeaderImage);
			
			// The guard flag stays true until the coroutine's wait ends, so a new index is picked
			// at most once every myAdChangingFrequency seconds.
			if(!CalledGetMyAdIndex)
				StartCoroutine(GetMyAdIndex());
			
			// The button is drawn before the rotation is applied, so its click area stays
			// unrotated while only the image tilts.
			if(GUI.Button(new Rect(xPosMyAd,yPosMyAd,wMyAd,hMyAd),"",StyleButtonEmpty))
				Application.OpenURL(ListOfMyGameAddresses[MyAdIndex]);
			
			Vector2 pivot= new Vector2(xPosMyAd + wMyAd / 2,yPosMyAd + hMyAd / 2);

			if(!CalledJiggleMyAd)
				StartCoroutine(JiggleMyAd());		
			
			// Rotates around the tile's centre, so the image tilts in place.
			GUIUtility.RotateAroundPivot(RotationAngle, pivot);
				
			// ScaleToFit keeps the image's aspect ratio inside the tile rectangle.
			GUI.DrawTexture(new Rect(xPosMyAd,yPosMyAd,wMyAd,hMyAd),ListOfMyAdImages[MyAdIndex],ScaleMode.ScaleToFit,true,0);
		}
		
	} //END OF ONGUI

	
	public IEnumerator GetMyAdIndex() 
	{
		CalledGetMyAdIndex= true ;
		
		if(CalledGetMyAdIndexFirstTime==false)
		{
			CalledGetMyAdIndexFirstTime= true ;
			
			// The integer Random.Range excludes its upper bound, so the first tile is any index
			// from 0 to Count-1.
			MyAdIndex= UnityEngine.Random.Range(0, ListOfMyAdImages.Count);
		}
		else 
		{
			MyAdIndex ++ ;
			
			// Wraps around. With 3 images, index 2 becomes 3, which is greater than 2, so it
			// resets to 0.
			if(MyAdIndex > ListOfMyAdImages.Count-1 )
				MyAdIndex= 0;
		}

		// The guard flag is cleared only after this wait, which spaces out index changes.
		yield return new WaitForSeconds(myAdChangingFrequency);
		
		CalledGetMyAdIndex = false ;
	}
	
	
	public IEnumerator JiggleMyAd() 
	{
		CalledJiggleMyAd= true;
		
		// One cycle lasts 1.125 s. The tile rests at 0° for 0.625 s, then alternates +1.7°, -1.7°,
		// +1.7°, -1.7°, 0.125 s each. It ends at +1.7° until OnGUI restarts the coroutine, which
		// resets the angle to 0.
		RotationAngle = 0;
		
		yield return new WaitForSeconds(YieldTime *5);
		RotationAngle = RotationValue;
		yield return new WaitForSeconds(YieldTime);
		RotationAngle = -RotationValue;
		yield return new WaitForSeconds(YieldTime);
		RotationAngle = RotationValue;
		yield return new WaitForSeconds(YieldTime);
		RotationAngle = -RotationValue;
		yield return new WaitForSeconds(YieldTime);
		RotationAngle = RotationValue;	
		
		CalledJiggleMyAd= false;			
	}	
	
	
	public void DrawCreditsWindow() 
	{
		float scalingFactorWidth = 800;
		
		// Scale against an 800-pixel reference width; e.g. 1600 wide gives a factor of 2 and a font
		// size of 40.
		float scalingFactorFontSize = UnityEngine.Screen.width / scalingFactorWidth;
		
		SkinCreditsWindow.label.alignment = TextAnchor.UpperCenter;
		// Paddings scale with the window's width, so the text layout keeps its proportions at any
		// resolution.
		SkinCreditsWindow.label.padding.top= (int)(CreditsWindowRect.width *0.03f);
		SkinCreditsWindow.label.padding.left= (int)(CreditsWindowRect.width *0.1f);
		SkinCreditsWindow.label.padding.right= (int)(CreditsWindowRect.width *0.12f);
		SkinCreditsWindow.label.fontSize=(int)(FontSizeBasePopUpWindow_MoldPapa * scalingFactorFontSize);

		string Mytext= "Programming and design:\nTelnevo\n\nMusic:\nZenverel";
		
		GUI.Label (new Rect((CreditsWindowRect.width * 0), CreditsWindowRect.height * 0.08f, CreditsWindowRect.width,CreditsWindowRect.height),Mytext,SkinCreditsWindow.label);
		
		//OK button
		if(GUI.Button(new Rect(CreditsWindowRect.width * 0.5f - ((CreditsWindowRect.width * 0.25f) / 2),CreditsWindowRect.height *0.7f,CreditsWindowRect.width *0.23f,(CreditsWindowRect.height *0.25f)),"",SkinCreditsWindow.button)) 
		{
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			// Clearing this flag stops OnGUI from drawing the credits window on the next pass.
			CreditsButtonIsPressed= false ;
		}
	}
	
	
	public void DrawCookieWindow() 
	{
		float scalingFactorWidth = 800;
		
		float scalingFactorFontSize = UnityEngine.Screen.width / scalingFactorWidth;
		
		SkinCookieWindow.label.alignment = TextAnchor.MiddleLeft;
		SkinCookieWindow.label.padding.top= (int)(CookieWindowRect.width *0);
		SkinCookieWindow.label.padding.left= (int)(CookieWindowRect.width *0.01f);
		// The 25% right padding keeps the text clear of the two buttons, which span 83% to 99.5%
		// of the strip's width.
		SkinCookieWindow.label.padding.right= (int)(CookieWindowRect.width *0.25f);
		// Slightly smaller than the credits text: on an 800-wide screen it is 20 × 1 × 0.9 = 18.
		SkinCookieWindow.label.fontSize=(int)((FontSizeBasePopUpWindow_MoldPapa * scalingFactorFontSize) *0.9f);

		string Mytext= "This app use device identifiers to personalise content and ads.";
		GUI.Label (new Rect(0,0,CookieWindowRect.width, CookieWindowRect.height),Mytext,SkinCookieWindow.label);
		
		//OK button
		if(GUI.Button(new Rect(CookieWindowRect.width * 0.915f,CookieWindowRect.height *0,CookieWindowRect.width *0.08f,(CookieWindowRect.height *1f)),"",SkinCookieWindowOkButton.button)) 
			CookieOkButtonIsPressed= true ;
		
		//details button
		if(GUI.Button(new Rect(CookieWindowRect.width * 0.83f,CookieWindowRect.height *0,CookieWindowRect.width *0.08f,(CookieWindowRect.height *1f)),"",SkinCookieWindowDetailsButton.button)) 
			CookieDetailsButtonIsPressed= true ;
	}

	
	public bool showCookieDialog()
	{
		// Once the strip has been accepted, it is never shown again and no device checks run.
		if (PlayerPrefs.GetInt("CookiesAccepted",0) != 0)
			return false;
		
		//1 countries list
		List<string> countries = new List<string>();
		countries.Add("AT");
		countries.Add("BE");
		countries.Add("BG");
		countries.Add("HR");
		countries.Add("CY");
		countries.Add("CZ");
		countries.Add("DK");
		countries.Add("EE");
		countries.Add("FI");
		countries.Add("FR");
		countries.Add("GF"); //French Guiana
		countries.Add("PF"); //French Polynesia
		countries.Add("TF"); //French Southern Territories
		countries.Add("DE");
		countries.Add("GR");
		countries.Add("HU");
		countries.Add("IE");
		countries.Add("IT");
		countries.Add("LV");
		countries.Add("LT");
		countries.Add("LU");
		countries.Add("MT");
		countries.Add("NL");
		countries.Add("PL");
		countries.Add("PT");
		countries.Add("RO");
		countries.Add("SK");
		countries.Add("SI");
		countries.Add("ES");
		countries.Add("SE");
		countries.Add("ES");
        countries.Add("GB");
		
		bool generalError = false;
		
		//2 use java to find out user country
		AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mainActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass jcContext = new AndroidJavaClass("android.content.Context");
		string kTELEPHONY_SERVICE = jcContext.GetStatic<string>("TELEPHONY_SERVICE");
		// The telephony service is fetched through the current Android activity and backs both
		// country checks below.
		AndroidJavaObject telephonyService = mainActivity.Call<AndroidJavaObject>("getSystemService",kTELEPHONY_SERVICE);
		
		try{
			// The SIM country comes back as a two-letter code. It is uppercased to match the list.
			string country = telephonyService.Call<string>("getSimCountryIso");
			if (country != null && country.Length == 2)
			{
				country = country.ToUpper();
				for (int i=0; i<countries.Count; i++)
					if (countries[i].Equals(country))
						return true;
			}
		} catch (Exception)
		{ 
			generalError = true;
		}
		
		try {
			int phoneType = telephonyService.Call<int>("getPhoneType");
			// On CDMA phones the network-country check is skipped, and the decision falls through
			// to the time zone.
			int TELEPHON_TYPE_CDMA = telephonyService.GetStatic<int>("PHONE_TYPE_CDMA");
			
			if (phoneType != TELEPHON_TYPE_CDMA)
			{
				string country = telephonyService.Call<string>("getNetworkCountryIso");
				if (country != null && country.Length == 2)
				{
					country = country.ToUpper();
					for (int i=0; i<countries.Count; i++)
						if (countries[i].Equals(country) == true)
							return true;
				}
			}
		} catch (Exception)
		{ 
			generalError = true;
		}
		AndroidJavaClass timeZoneC = new AndroidJavaClass("java.util.TimeZone");
		AndroidJavaObject timeZone = timeZoneC.CallStatic<AndroidJavaObject>("getDefault");
		string timeZoneId = timeZone.Call<string>("getID");
		// Lowercased so that an ID such as "Europe/Paris" matches the substring checks.
		timeZoneId = timeZoneId.ToLower();
		
		
		//3 use time zone
		try {
			// IDs shorter than 10 characters, such as "UTC", count as an error and lead to a true
			// result. "Europe/Rome" has 11 characters and passes through to the substring check.
			if (timeZoneId.Length < 10)
				generalError = true;
			else if (timeZoneId.Contains("euro"))
				return true;
		} catch (Exception)
		{ 
            generalError = true;
		}
		
		try {
			if (timeZoneId.Length < 10)
				generalError = true;
			else if (timeZoneId.Contains("europe"))
				return true;
		} catch (Exception)
		{ 
            generalError = true;
		}
		
		// Any failed check makes the method return true, so the strip is shown.
		if (generalError)
			return true;
		
		return false;
	}
	
	public void Awake ()
    { //only executed once when the main menu is loaded

        // This must run before the first OnGUI pass so that the strip appears from the first
        // frame.
        if (showCookieDialog())
        {
			drawCookieWindow= true;
        }
		
		//Banner start
		AdMobAndroid.createBanner(IdBanner,AdMobAndroidAd.smartBanner,AdMobAdPlacement.BottomCenter);
		// The banner is created and these calls run on every menu load. The interstitial request
		// below runs once per run.
		AdMobAndroid.hideBanner(false);
		//Banner end
		
		//Interstitial start
		if(InterstitialRequested==false)
		{
			InterstitialRequested= true ;
			AdMobAndroid.requestInterstital(IdInterstitial);
		}
		//Interstitial end
		
		
			ListOfMyGameAddresses.Add("market://details?id=com.telnevo.truckchallenge");
			ListOfMyGameAddresses.Add("market://details?id=com.telnevo.wheeliechallenge");
			ListOfMyGameAddresses.Add("market://details?id=com.telnevo.midnighttruckdelivery");
			
		bool IsPlaying= true ; //if I keep the main menu's music playing, I should write true in this variable and do the changes accordantly in the Fade function in JukeboxScript script
		
		if(PlayerPrefs.GetInt("MusicOn",1) != 0 && JukeboxScript.instance != null)  
		{ 
			JukeboxScript.instance.Play ();
			
			// A fade-in starts only when the menu music is actually playing and still below
			// MaxBackgroundMusicVolume.
			if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == IsPlaying )
			{
				float volume = JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume;
				float max = JukeboxScript.instance.MaxBackgroundMusicVolume;
				if(volume < max )
					StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());  
			}
		}
	} //END OF AWAKE
	
	
	
} //END OF CLASS
