/*
 * Draws a level-select grid of Rows × Cols level thumbnails, each with a star-rating image, and
 * loads a level's scene when its thumbnail is clicked and the level is unlocked. Awake must run
 * first: it sets the grid size and level count and fills the thumbnail and star-count lists that
 * OnGUI indexes by level. A back button loads "PreSelectLevel". A rate pop-up, drawn by
 * DrawRateWindow, appears on some visits based on a visit counter kept in PlayerPrefs. Any scene
 * load sets LoadingScreenOn, which shows a centred loading image while the load runs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SelectLevelScript : MonoBehaviour
{
	float sw, sh;
			
	public Texture TextureBackgroundImage;
	public Texture TextureSelectLevelImage;
	
	public GUIStyle MenuButtonLevelStyle;
	public GUIStyle MenuButtonBackStyle;
	
 
	int Rows;
	int Cols; // number of columns in select level menu
	int HowManyLevelImagesInOneSlide;
	int HowManySlides;
	int SlideNumberShown;
	int AmountOfLevels;
 
	public AudioSource ClickSoundAudioSource;
	
			
    bool LoadingScreenOn;
    public Texture TextureLoadingScreen;
	
			
	public List<Texture> ListOfLevelImages = new List<Texture>();
	public List<Texture> ListOfRatingStarsTextures = new List<Texture>();
	public int NumberOfStars;
	public List<int> ListOfNumberOfRatingStarsForLevel = new List<int>();
	
	public bool RateNotNowButtonIsPressed;
    public Rect RateWindowRect;
    public GUISkin SkinRateWindow;
    public GUIStyle StyleButtonRateInPopUpMenu;
    public GUIStyle StyleButtonNotNowInPopUpMenu;
		  
	public void  OnGUI ()
	{
		sw = Screen.width;
		sh = Screen.height;
		
		GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);
		GUI.DrawTexture(new Rect(sw * 0.325f, sh * 0, sw * 0.36f, sh * 0.17f), TextureSelectLevelImage);

		for( int i = 0; i < Rows; i ++)
		{
			for (int j = 0; j < Cols; j ++)
			{
				// Levels are numbered row by row, then offset by whole slides; with 5 columns, row
				// 1 column 2 on slide 0 gives 1 * 5 + 2 = 7.
				int currentTrackIndex = i * Cols + j + SlideNumberShown * HowManyLevelImagesInOneSlide;
				
				// Past the last level the rest of this row is skipped; later rows only give larger
				// indices, so they skip too.
				if (currentTrackIndex >= AmountOfLevels)
				{
					break;
				}
		        
		        float levelButtonWidth = 0.08f;
		        float levelButtonHeight = 0.13f;
		        float stepByX = 0.11f;
		        float stepByY = 0.15f;
		        float firstRowY = 0.2f;
		        float firstRowStarsY = firstRowY + 0.09f;
		        
		        int HighestLevelCompleted = PlayerPrefs.GetInt("HighestLevelPassed", -1);
		        
		        Rect levelRect = new Rect(sw * 0.24f + sw * stepByX * j, sh * firstRowY + sh * stepByY * i, sw * levelButtonWidth, sh * levelButtonHeight); 
		        GUI.DrawTexture(levelRect, ListOfLevelImages[currentTrackIndex]);
		        
		        Rect ratingStarsRect = new Rect(sw * 0.235f + sw * stepByX * j, sh * firstRowStarsY + sh * stepByY * i, sw * 0.09f, sh * 0.05f); 
		        // The saved star count is used directly as an index into the star textures, so
		        // that list needs an entry for every count from 0 up to the highest saved value.
		        GUI.DrawTexture(ratingStarsRect, ListOfRatingStarsTextures[ListOfNumberOfRatingStarsForLevel[currentTrackIndex]]);
				
				
		        if (GUI.Button(levelRect, string.Empty, MenuButtonLevelStyle))
				{	
					// Before any level is passed (-1), only the first level opens; after that,
					// every level up to one past the highest passed opens, so with index 4 passed,
					// indices 0 through 5 load; clicks on locked levels do nothing.
					if (HighestLevelCompleted == -1)
					{
						if (currentTrackIndex == 0)
						{
							PlayerPrefs.SetInt("ChosenTrack", currentTrackIndex);
							
							LoadingScreenOn = true;
							// The scene is named by the zero-based level index, so index 7 loads
							// scene "7".
							Application.LoadLevel(currentTrackIndex.ToString("F0"));
						}
					}
					else if (currentTrackIndex <= HighestLevelCompleted + 1)						
			  		{
						PlayerPrefs.SetInt("ChosenTrack", currentTrackIndex);
						
						LoadingScreenOn = true;
						Application.LoadLevel(currentTrackIndex.ToString("F0"));
					}
		    	}
		    }
	    }
		
		// back to main menu button
		if (GUI.Button(new Rect(sw * 0.82f,sh * 0.7f, sw * 0.16f, sh * 0.14f), string.Empty, MenuButtonBackStyle))
		{
			LoadingScreenOn = true;
			Application.LoadLevel("PreSelectLevel");
		}	
		
		// The pop-up needs rating enabled, no "not now" in this scene, no earlier rating, and a
		// visit count that is a nonzero multiple of the frequency; with frequency 3 it shows on
		// visits 3, 6, 9 and so on.
		if (MainScript.AskToRate && !RateNotNowButtonIsPressed 
			&& PlayerPrefs.GetInt("RateButtonIsPressed", 0) == 0
			&& PlayerPrefs.GetInt("RateMenuShownCounter", 0) % MainScript.RatePoppingFrequency == 0)
		{
			if (PlayerPrefs.GetInt("RateMenuShownCounter", 0) != 0)
			{
				RateWindowRect = new Rect(sw /2 - sw * 0.21f, sh/2 - sh * 0.3f, sw * 0.4f, sh * 0.58f);
	       		RateWindowRect = GUI.Window(0, RateWindowRect, windowId => DrawRateWindow(), string.Empty, SkinRateWindow.window);
			}
		}
		
		// Loading a new scene while this scene is still active
		if (LoadingScreenOn)
		{
			GUI.depth = -10;
	        GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width) / 2, (Screen.height - TextureLoadingScreen.height) / 2, 
				TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
				
		}
		
		// Clears the flag once no load is pending, so the loading image only stays up while a
		// level is loading.
		if (!Application.isLoadingLevel)
		{
			LoadingScreenOn = false;
		}
	}
	
	public virtual void  DrawRateWindow ()
	{
		float scalingFactorWidth = 800; // default resolution with which scaling is calculated
		// Font size scales with screen width against an 800-pixel base, so a 1600-pixel-wide
		// screen doubles the base size.
		float scalingFactorFontSize = Screen.width / scalingFactorWidth;
			
		SkinRateWindow.label.alignment = TextAnchor.UpperCenter;
		SkinRateWindow.label.padding.top = (int)(RateWindowRect.width * 0.03f);
		SkinRateWindow.label.padding.left = (int)(RateWindowRect.width * 0.10f);
		SkinRateWindow.label.padding.right = (int)(RateWindowRect.width * 0.12f);
		SkinRateWindow.label.fontSize = (int)(MainScript.FontSizeBasePopUpWindow_MoldPapa * scalingFactorFontSize);
		string deviceRatingText = "If you like the game, show us some support and rate it!";
		
		GUI.Label(new Rect(0, RateWindowRect.height * 0.08f, RateWindowRect.width, RateWindowRect.height), deviceRatingText, SkinRateWindow.label);
				
		float rateButtonWidth = 0.35f;
		float rateButtonHeight = 0.22f;
		
	    // The two buttons sit either side of the window's centre, each 35% of the window wide,
	    // with a 1% gap on each side of the middle.
	    if (GUI.Button(new Rect(RateWindowRect.width * 0.5f - RateWindowRect.width * rateButtonWidth - RateWindowRect.width * 0.01f ,
	    						RateWindowRect.height * 0.65f, 
								RateWindowRect.width * rateButtonWidth, 
								RateWindowRect.height * rateButtonHeight), string.Empty, StyleButtonRateInPopUpMenu) )
		{
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying)
				{
					ClickSoundAudioSource.Play();
				}
			}
					
			// Saved in PlayerPrefs, so the pop-up is not shown again and Awake stops counting
			// visits.
			PlayerPrefs.SetInt("RateButtonIsPressed", 1);
			Application.OpenURL(MainScript.RateAddress);
		}
		
		if (GUI.Button(new Rect(RateWindowRect.width * 0.5f + RateWindowRect.width * 0.01f, RateWindowRect.height * 0.65f, 
		 RateWindowRect.width * rateButtonWidth, RateWindowRect.height * rateButtonHeight), string.Empty, StyleButtonNotNowInPopUpMenu) )
		{
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying)
				{
					ClickSoundAudioSource.Play();
				}
			}
			
			// Kept only on this component, so the pop-up stays hidden until the scene is loaded
			// again.
			RateNotNowButtonIsPressed = true;
		}
	}
	
	public void  Awake ()
	{	
		AdMobAndroid.hideBanner(false);
		
        // Counts visits to this screen until the player rates; OnGUI uses this count to decide
        // when to show the pop-up.
        if (PlayerPrefs.GetInt("RateButtonIsPressed", 0) == 0)
		{
			PlayerPrefs.SetInt("RateMenuShownCounter", PlayerPrefs.GetInt("RateMenuShownCounter", 0) + 1);
		}	
		
		Rows = 4;
		Cols = 5;
		HowManyLevelImagesInOneSlide = Rows * Cols;
		
		AmountOfLevels = 17;
		
		// Rounds the slide count up, so 17 levels at 20 per slide give one slide.
		int remainder = AmountOfLevels % HowManyLevelImagesInOneSlide;
	
		if (remainder == 0)
		{
			HowManySlides = AmountOfLevels / HowManyLevelImagesInOneSlide;
		}
		else
		{
			HowManySlides = AmountOfLevels / HowManyLevelImagesInOneSlide + 1;
		}
		
		SlideNumberShown = 0;
		
		// loading textures for levels
		for (int i = 0; i < AmountOfLevels; i ++)
		{
			// Level index i loads resource "Levels/Level" + (i + 1), so the first level uses
			// Level1, while its star count is read with the zero-based index.
			ListOfLevelImages.Add( (Texture) Resources.Load("Levels/Level" + (i + 1), typeof(Texture2D)));
			ListOfNumberOfRatingStarsForLevel.Add(PlayerPrefs.GetInt("NumberOfStarsAtLevel" + i, 0));
		}
	}

}
