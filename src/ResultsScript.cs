/*
 * Shows the end-of-race screen. Awake reads the race results kept by LapTimeManagerScript and the
 * saved preferences, splits the race time into digits, caps the money earned, rates the run with
 * stars against a fixed time for the track, and saves progress. OnGUI draws the rating, the time
 * and the result message from texture lists indexed by those values. It also offers a retry, which
 * reloads the track, and a return to level selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultsScript : MonoBehaviour
	{
	float  sw;
	float  sh;
	
	public Texture TextureBackgroundImage;
	public Texture TextureHeaderResultsImage;
	public GUIStyle StyleButtonBack;
	public GUIStyle StyleButtonAgain;
	
	public AudioSource ClickSoundAudioSource;
	
	bool LoadingScreenOn=false;
	public Texture TextureLoadingScreen;
	
	/// <summary>
	/// Textures for digit values 0–9. Index 10 is drawn as the separator between the minutes,
	/// seconds and tenths groups.
	/// </summary>
	public List<Texture2D> ListOfNumberTextures=new List<Texture2D>();
	
	public Texture TextureRating;
	
	public Texture TextureRaceTime;
	
	public Texture TextureDeliveryResult;
	public Texture TextureMoneyEarned;
	public Texture TextureMoneyNow;
	
	public float RaceTimeFloat;
	int Minutes;
	int Seconds;
	int TensOfSeconds;
	int OnesOfSeconds;
	int OneTenthOfSeconds;
	
	float FastestLapTimeFloat;
	int Minutes2;
	int Seconds2;
	int TensOfSeconds2;
	int OnesOfSeconds2;
	int OneTenthOfSeconds2;
	
	
	/// <summary>
	/// Set in Awake as the upper bound on money earned from one race.
	/// </summary>
	int MaxMoneyFromRace;
	
	public int MoneyEarned;
	public int MoneyNow;
	
	public int NumberOfDigitsInMoneyEarned;
	/// <summary>
	/// Digits are stored most significant first. For example, 1234 is stored as [1,2,3,4].
	/// </summary>
	public int[] ArrayOfDigitsInMoneyEarned;
	
	public int NumberOfDigitsInMoneyNow;
	public int[] ArrayOfDigitsInMoneyNow;
	
	public int RaceMode;
	
	public List<Texture2D> ListOfRankingStarsTextures=new List<Texture2D>();
	public int NumberOfStars;
	
	/// <summary>
	/// Time to beat on the current track. If no branch in Awake matches the track number, the field
	/// keeps whatever value it already held.
	/// </summary>
	public float FixedBestTimeForLevel;
	
	public int ChosenTrackNumber;
	
	public List<Texture2D> ListOfResultTextures=new List<Texture2D>();
	public int ResultIndex;
	
	void OnGUI()
		{
		sw=Screen.width;
		sh=Screen.height;
		
		//TEXTURES
		GUI.DrawTexture(new Rect(0,0,sw,sh), TextureBackgroundImage);
		GUI.DrawTexture(new Rect(sw*0.325f,sh*0,sw*0.36f,sh*0.17f), TextureHeaderResultsImage);
		
		float xPosLabelRatio=0.26f;
		float wLabelRatio=0.4f;
		float hLabelRatio=0.08f;
		
		float yPosNumberRatio=0.3465f;
		
		float wNumberRatio=0.04f;
		float hNumberRatio=0.07f;
		
		//RATING
		GUI.DrawTexture(new Rect(sw*xPosLabelRatio,sh*0.26f,sw*wLabelRatio,sh*hLabelRatio), TextureRating);
		// Indexed by NumberOfStars, which Awake sets from 0 to 3, so the list needs four entries.
		GUI.DrawTexture(new Rect(sw*0.55f,sh*0.265f,sw*0.14f,sh*0.07f), ListOfRankingStarsTextures[NumberOfStars]);
		
		//RACE TIME
		GUI.DrawTexture(new Rect(sw*xPosLabelRatio,sh*0.34f,sw*wLabelRatio,sh*hLabelRatio), TextureRaceTime);
		// The time is drawn as a single minutes digit, a separator, two seconds digits, a
		// separator and a tenths digit. Each glyph is offset by 1.9% of screen width.
		GUI.DrawTexture(new Rect(sw*0.55f,sh*yPosNumberRatio,sw*wNumberRatio,sh*hNumberRatio), ListOfNumberTextures[Minutes]);
		GUI.DrawTexture(new Rect(sw*0.569f,sh*yPosNumberRatio,sw*wNumberRatio,sh*hNumberRatio), ListOfNumberTextures[10]);
		GUI.DrawTexture(new Rect(sw*0.588f,sh*yPosNumberRatio,sw*wNumberRatio,sh*hNumberRatio), ListOfNumberTextures[TensOfSeconds]);
		GUI.DrawTexture(new Rect(sw*0.607f,sh*yPosNumberRatio,sw*wNumberRatio,sh*hNumberRatio), ListOfNumberTextures[OnesOfSeconds]);
		GUI.DrawTexture(new Rect(sw*0.626f,sh*yPosNumberRatio,sw*wNumberRatio,sh*hNumberRatio), ListOfNumberTextures[10]);
		GUI.DrawTexture(new Rect(sw*0.645f,sh*yPosNumberRatio,sw*wNumberRatio,sh*hNumberRatio), ListOfNumberTextures[OneTenthOfSeconds]);
		
		//RESULT MESSAGE
		GUI.DrawTexture(new Rect(sw*xPosLabelRatio,sh*0.42f,sw*wLabelRatio,sh*hLabelRatio), TextureDeliveryResult);
		// Entry 0 is shown when the level was not completed and entry 1 when it was.
		GUI.DrawTexture(new Rect(sw*0.546f,sh*0.42f,sw*0.4f,sh*0.08f), ListOfResultTextures[ResultIndex]);
		
		//BUTTONS
		float xButtons=0.15f;
		float yButtons=0.13f;
		
		//RETRY
		if  (GUI.Button(new Rect(sw*0.22f,sh*0.66f,sw*xButtons,sh*yButtons), "",StyleButtonAgain))
			{
			if(PlayerPrefs.GetInt("SFX",1) != 0)
   				if(!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			LoadingScreenOn=true;
			// Scenes for tracks are named by their number, so track 3 reloads the scene called
			// "3".
			Application.LoadLevel(ChosenTrackNumber.ToString());
			}
		
		//GO TO MENU
		if  (GUI.Button(new Rect(sw*0.62f,sh*0.66f,sw*xButtons,sh*yButtons), "",StyleButtonBack))
			{
			if(PlayerPrefs.GetInt("SFX",1) != 0)
   				if(!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			
			// Called with false before leaving for level selection, as Awake also does when this
			// screen opens.
			AdMobAndroid.hideBanner(false);
			Application.LoadLevel("SelectLevel");
			
			}
		
		
		//LOADING SCREEN
			if(LoadingScreenOn)
				{
				GUI.depth=-10;
				GUI.Box (new Rect ((Screen.width-TextureLoadingScreen.width)/2,(Screen.height-TextureLoadingScreen.height)/2,TextureLoadingScreen.width,TextureLoadingScreen.height), TextureLoadingScreen);
				}
			
			if(!Application.isLoadingLevel) LoadingScreenOn=false;
		
		}
	
	void Awake()
		{
		AdMobAndroid.hideBanner(false);
		
		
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
		
		
		
		// The track the player chose, defaulting to 0. Every later lookup in this method depends
		// on it.
		ChosenTrackNumber=PlayerPrefs.GetInt("ChosenTrack",0);
		
		// Each track gets a fixed target time in seconds. For example, track 0 must be finished in
		// 14 s for three stars.
		if(ChosenTrackNumber==0) FixedBestTimeForLevel=14;
		if(ChosenTrackNumber==1) FixedBestTimeForLevel=29;
		if(ChosenTrackNumber==2) FixedBestTimeForLevel=20;
		if(ChosenTrackNumber==3) FixedBestTimeForLevel=26;
		if(ChosenTrackNumber==4) FixedBestTimeForLevel=26;
		if(ChosenTrackNumber==5) FixedBestTimeForLevel=22;
		if(ChosenTrackNumber==6) FixedBestTimeForLevel=30;
		if(ChosenTrackNumber==7) FixedBestTimeForLevel=35;
		if(ChosenTrackNumber==8) FixedBestTimeForLevel=42;
		if(ChosenTrackNumber==9) FixedBestTimeForLevel=105;
		if(ChosenTrackNumber==10) FixedBestTimeForLevel=105;
		if(ChosenTrackNumber==11) FixedBestTimeForLevel=33;
		if(ChosenTrackNumber==12) FixedBestTimeForLevel=53;
		if(ChosenTrackNumber==13) FixedBestTimeForLevel=63;
		if(ChosenTrackNumber==14) FixedBestTimeForLevel=64;
		if(ChosenTrackNumber==15) FixedBestTimeForLevel=76;
		if(ChosenTrackNumber==16) FixedBestTimeForLevel=73;
		
		
		MaxMoneyFromRace=1500;
		
		//TIME
		RaceTimeFloat=LapTimeManagerScript.ResultsRaceTime;
		
		// Worked example for 83.47 s: Minutes = 1, Seconds = 23, TensOfSeconds = 2, OnesOfSeconds
		// = 3.
		Minutes=(int)(RaceTimeFloat/60);
		Seconds=(int)(RaceTimeFloat%60);
		TensOfSeconds=Seconds/10;
		OnesOfSeconds=Seconds%10;
		// (int)(83.47*10) gives 834, and 834 % 10 gives 4, so the tenths digit is the first
		// decimal place.
		OneTenthOfSeconds=(int)(RaceTimeFloat*10);
		OneTenthOfSeconds=OneTenthOfSeconds%10;
		
		//MONEY EARNED
		MoneyEarned=LapTimeManagerScript.ResultsMoneyEarned;
		
		// An unfinished level earns nothing, whatever LapTimeManagerScript recorded.
		if(!LapTimeManagerScript.LevelCompleted) MoneyEarned=0;
		
		// The cap is applied after the zeroing, so earnings end up between 0 and 1500 for
		// non-negative input.
		if(MoneyEarned>MaxMoneyFromRace) MoneyEarned=MaxMoneyFromRace;
		
		// The digit count comes from the decimal string, so 0 gives one digit and the array [0].
		NumberOfDigitsInMoneyEarned=MoneyEarned.ToString().Length;
		
		ArrayOfDigitsInMoneyEarned=new int[NumberOfDigitsInMoneyEarned];
		
		int Divider=1;
		// Index i holds the digit for 10 to the power (count-1-i). Divider is rebuilt for each i.
		// Tracing 1234: i=3 gives 4; i=2 uses 10 and gives 3; i=1 uses 100 and gives 2; i=0 uses
		// 1000 and gives 1.
		for(int i=NumberOfDigitsInMoneyEarned-1; i>=0; i--)
			{
			if(i==NumberOfDigitsInMoneyEarned-1) 
				ArrayOfDigitsInMoneyEarned[i]=MoneyEarned % 10;
				else
					{
					Divider=1;
					for(int j=0; j<NumberOfDigitsInMoneyEarned-1-i; j++)
						Divider*=10;
					ArrayOfDigitsInMoneyEarned[i]=(MoneyEarned / Divider) % 10;
					}
			}
		
		//MONEY NOW
		MoneyNow=PlayerPrefs.GetInt("Money",50);
		// Uses the saved balance, which defaults to 50. The digits are split the same way as for
		// the money earned.
		NumberOfDigitsInMoneyNow=MoneyNow.ToString().Length;
		
		ArrayOfDigitsInMoneyNow=new int[NumberOfDigitsInMoneyNow];
		
		for(int i=NumberOfDigitsInMoneyNow-1; i>=0; i--)
			{
			if(i==NumberOfDigitsInMoneyNow-1) 
				ArrayOfDigitsInMoneyNow[i]=MoneyNow % 10;
				else
					{
					Divider=1;
					for(int j=0; j<NumberOfDigitsInMoneyNow-1-i; j++)
						Divider*=10;
					ArrayOfDigitsInMoneyNow[i]=(MoneyNow / Divider) % 10;
					}
			}
		
		RaceMode=PlayerPrefs.GetInt("RaceMode",0);
		
		//RESULTS
		float HighestLevelPassed=PlayerPrefs.GetInt("HighestLevelPassed",-1);
		
		// Stars and ResultIndex stay 0 unless the level was completed. The three branches below
		// cover every completed time without overlapping.
		if(!LapTimeManagerScript.LevelCompleted)
			{
			NumberOfStars=0;
			ResultIndex=0;
			}
			else
			{
			// With track 0 (14 s): 12 s gives three stars, 20 s gives two because 20 ≤ 21, and 25
			// s gives one.
			if(RaceTimeFloat <= FixedBestTimeForLevel)
				{
				NumberOfStars=3;
				ResultIndex=1;
				
				HighestLevelPassed=PlayerPrefs.GetInt("HighestLevelPassed",-1);
				// The default of -1 lets track 0 count the first time. Any completed run, even a
				// one-star run, raises the highest passed level.
				if(ChosenTrackNumber>HighestLevelPassed) PlayerPrefs.SetInt("HighestLevelPassed",ChosenTrackNumber);
				}
			
			if((RaceTimeFloat > FixedBestTimeForLevel) && (RaceTimeFloat <= FixedBestTimeForLevel*1.5f))
				{
				NumberOfStars=2;
				ResultIndex=1;
				
				HighestLevelPassed=PlayerPrefs.GetInt("HighestLevelPassed",-1);
				if(ChosenTrackNumber>HighestLevelPassed) PlayerPrefs.SetInt("HighestLevelPassed",ChosenTrackNumber);
				}
				
			if(RaceTimeFloat > FixedBestTimeForLevel*1.5f)
				{
				NumberOfStars=1;
				ResultIndex=1;
				
				HighestLevelPassed=PlayerPrefs.GetInt("HighestLevelPassed",-1);
				if(ChosenTrackNumber>HighestLevelPassed) PlayerPrefs.SetInt("HighestLevelPassed",ChosenTrackNumber);
				}
			}
		
		//SAVE NUMBER OF STARS
		int BestNumberOfStars=PlayerPrefs.GetInt("NumberOfStarsAtLevel"+ChosenTrackNumber,0);
		
		// Only an improvement is written, so a worse retry never lowers the saved star count for
		// the track.
		if(NumberOfStars>BestNumberOfStars) PlayerPrefs.SetInt("NumberOfStarsAtLevel"+ChosenTrackNumber,NumberOfStars);
		}
		
	}
