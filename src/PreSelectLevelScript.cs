/*
 * Draws a menu screen with immediate-mode GUI on every OnGUI call: a background, title and car
 * art, three buttons that play a click sound and load other scenes, a loading overlay, and a
 * cross-promotion ad. Two coroutines drive the ad. GetMyAdIndex chooses which image and store link
 * to use, and JiggleMyAd sets the angle the image is drawn at. OnGUI starts each coroutine only
 * while its Called flag is false, and the coroutine clears that flag when it finishes. Awake may
 * show an interstitial once, and it starts or fades in the menu music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PreSelectLevelScript : MonoBehaviour
	{
	float  sw;
	float  sh;
	
	public Texture TextureBackgroundImage;
	public Texture TextureCarImage;
	public Texture TextureGameNameImage;
	
	public GUIStyle StyleButtonLevels;
	public GUIStyle StyleButtonOptions;
	public GUIStyle StyleButtonBack;
	
	public AudioSource ClickSoundAudioSource;
	
	/// <summary>
	/// Set only by the levels button. OnGUI clears it on any call where no level is loading, so the
	/// overlay lasts only while a load is in progress.
	/// </summary>
	bool LoadingScreenOn=false;
	public Texture TextureLoadingScreen;
	
	bool ShowMyAd=true;
	public GUIStyle StyleButtonEmpty;
	public Texture TextureAdHeaderImage;
	public bool CalledJiggleMyAd=false;
	/// <summary>
	/// Angle in degrees used for the ad image alone. JiggleMyAd writes it and OnGUI reads it.
	/// </summary>
	float RotationAngle=0;
	
	public List<Texture> ListOfMyAdImages=new List<Texture>();
	public List<string> ListOfMyGameAddresses=new List<string>();
	public bool CalledGetMyAdIndex=false;
	public bool CalledGetMyAdIndexFirstTime=false;
	/// <summary>
	/// One index shared by ListOfMyAdImages and ListOfMyGameAddresses, so the image drawn and the
	/// link opened are the entries at the same position.
	/// </summary>
	public int MyAdIndex=0;
	/// <summary>
	/// Seconds that GetMyAdIndex waits before OnGUI may start it again and move to the next ad.
	/// </summary>
	public int  myAdChangingFrequency=4;
	
	
	void OnGUI()
		{
		// Read on every call so the layout follows the current resolution. Every rect below except
		// the ad rects is a fraction of these two values.
		sw=Screen.width;
		sh=Screen.height;
		
		//TEXTURES
		GUI.DrawTexture(new Rect(0,0,sw,sh), TextureBackgroundImage);
		GUI.DrawTexture(new Rect(sw*MainScript.xPosGameNameRatio,sh*MainScript.yPosGameNameRatio,sw*0.45f,sh*0.4f), TextureGameNameImage);
		GUI.DrawTexture(new Rect(sw*MainScript.xPosCarImageRatio,sh*MainScript.yPosCarImageRatio,sw*0.45f,sh*0.73f), TextureCarImage);
		
		float xButtons=0.15f;
		float yButtons=0.14f;
		float xPosButtons=0.19f;
		
		//BUTTONS
		//LEVELS
		if  (GUI.Button(new Rect(sw*xPosButtons,sh*0.31f,sw*xButtons,sh*yButtons), "",StyleButtonLevels))
			{
			// The preference defaults to 1, so the click sounds unless SFX was turned off. A new
			// click is skipped while the previous one is still playing.
			if(PlayerPrefs.GetInt("SFX",1) != 0)
   				if(!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			
			LoadingScreenOn=true;
			Application.LoadLevel("SelectLevel");
			}
		
		//OPTIONS
		if  (GUI.Button(new Rect(sw*xPosButtons,sh*0.445f,sw*xButtons,sh*yButtons), "",StyleButtonOptions))
			{
			if(PlayerPrefs.GetInt("SFX",1) != 0)
   				if(!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			Application.LoadLevel("Options");
			}
		
		//BACK
		if  (GUI.Button(new Rect(sw*xPosButtons,sh*0.58f,sw*xButtons,sh*yButtons), "",StyleButtonBack))
			{
			if(PlayerPrefs.GetInt("SFX",1) != 0)
   				if(!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			Application.LoadLevel("Main");
			}
		
		
		//LOADING SCREEN
			if(LoadingScreenOn)
				{
				// A lower depth puts this script's GUI in front of scripts with a higher depth, so
				// the overlay covers them.
				GUI.depth=-10;
				GUI.Box (new Rect ((Screen.width-TextureLoadingScreen.width)/2,(Screen.height-TextureLoadingScreen.height)/2,TextureLoadingScreen.width,TextureLoadingScreen.height), TextureLoadingScreen);
				}
			
			// Runs after the overlay is drawn, so the overlay shows on the frame the button was
			// pressed and then stays only while Application.isLoadingLevel is true.
			if(!Application.isLoadingLevel) LoadingScreenOn=false;
		
		
		//MY ADS
		if(ShowMyAd)
			{
			// The ad header sits just above the ad slot, offset up by 13% of screen height and
			// left by 2% of width.
			GUI.DrawTexture(new Rect(MainScript.xPosMyAd-sw*0.02f,MainScript.yPosMyAd-sh*0.13f,sw*0.16f,sh*0.14f), TextureAdHeaderImage);
			
			if(!CalledGetMyAdIndex)
				StartCoroutine(GetMyAdIndex());	
			
			// The button is laid out before the rotation is applied, so its click area stays
			// upright while the image wobbles.
			if  (GUI.Button(new Rect(MainScript.xPosMyAd,MainScript.yPosMyAd,MainScript.wMyAd,MainScript.hMyAd), "",StyleButtonEmpty)) Application.OpenURL(ListOfMyGameAddresses[MyAdIndex]);
			
			Vector2 pivot=new Vector2(MainScript.xPosMyAd+MainScript.wMyAd/2,MainScript.yPosMyAd+MainScript.hMyAd/2);
			if(!CalledJiggleMyAd) StartCoroutine(JiggleMyAd());
			// This alters the GUI matrix for everything drawn after it in this call. Here that is
			// only the ad image, which turns around its own centre.
			GUIUtility.RotateAroundPivot(RotationAngle,pivot);
			
			GUI.DrawTexture(new Rect(MainScript.xPosMyAd,MainScript.yPosMyAd,MainScript.wMyAd,MainScript.hMyAd), ListOfMyAdImages[MyAdIndex], ScaleMode.ScaleToFit, true, 0);
			}
		
		}
	
	
	/// <summary>
	/// On the first run it picks a random index, since Random.Range with ints excludes the maximum
	/// and gives 0 to Count-1. Later runs step forward and wrap. For example, with three images,
	/// index 2 becomes 3, which is greater than 2, so it resets to 0.
	/// </summary>
	public  IEnumerator GetMyAdIndex()
	{
	CalledGetMyAdIndex=true;
	
	if(!CalledGetMyAdIndexFirstTime)
		{
		CalledGetMyAdIndexFirstTime=true;
		MyAdIndex=UnityEngine.Random.Range(0,ListOfMyAdImages.Count);
		}
	else
		{
		MyAdIndex++;
		if(MyAdIndex > ListOfMyAdImages.Count-1) MyAdIndex=0;
		}
	
	// The flag stays true during the wait, which keeps OnGUI from starting another run. As a
	// result the ad changes once every myAdChangingFrequency seconds.
	yield return new WaitForSeconds(myAdChangingFrequency);
	
	CalledGetMyAdIndex=false;
	
	
	}
	
	/// <summary>
	/// Holds the ad level for five YieldTime periods, then swings it +R, -R, +R, -R, each for one
	/// period, and ends at +R. The next OnGUI call restarts the coroutine and sets the angle back
	/// to 0, so the cycle repeats.
	/// </summary>
	public  IEnumerator JiggleMyAd()
	{
	CalledJiggleMyAd=true;
	
	RotationAngle=0;
	yield return new WaitForSeconds(MainScript.YieldTime*5);
	RotationAngle=MainScript.RotationValue;
	yield return new WaitForSeconds(MainScript.YieldTime);
	RotationAngle=-MainScript.RotationValue;
	yield return new WaitForSeconds(MainScript.YieldTime);
	RotationAngle=MainScript.RotationValue;
	yield return new WaitForSeconds(MainScript.YieldTime);
	RotationAngle=-MainScript.RotationValue;
	yield return new WaitForSeconds(MainScript.YieldTime);
	RotationAngle=MainScript.RotationValue;
	
	CalledJiggleMyAd=false;
	}
	
	void Awake()
		{
		// MainScript keeps this flag across scenes, so the interstitial is attempted only once
		// after play is pressed. If no ad is ready, it is not shown and not retried.
		if(MainScript.ShowInterstitialAfterPlayIsPressed && !MainScript.InterstitialShownAfterPlayIsPressed)
			{
			MainScript.InterstitialShownAfterPlayIsPressed=true;
			
				if(AdMobAndroid.isInterstitalReady()) AdMobAndroid.displayInterstital();
			
			}
		
		// Entries are added in the same order as the images so that MyAdIndex picks the matching
		// link.
		ListOfMyGameAddresses.Add("market://details?id=com.example.laneracer3d");
		
			ListOfMyGameAddresses.Add("market://details?id=com.example.racingrc");
		
			ListOfMyGameAddresses.Add("market://details?id=com.example.truckparkingchallenge");	
		
		
		// If the music is already playing below its maximum volume, it is faded in. If it is
		// stopped, it is started at volume 0 and faded in. At most one of the two branches runs.
		if(PlayerPrefs.GetInt("MusicOn",1)!=0)
			if(JukeboxScript.instance!=null)
				{
				if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying==true)
					{
					float v=JukeboxScript.instance.MaxBackgroundMusicVolume;
					if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < v)
						{
						StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());			
						}
					}
				
				if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying==false)
					{
					JukeboxScript.instance.Play();
					
					JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume=0;
					
					StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());			
					}
				
				}
		
		}
		
	}
