using UnityEngine;
using System;
//This script handles what is displayed on the Options GUI.
[Serializable]
public class OptionsScript : MonoBehaviour {
	
	//General
	private float sw= 0;
	private float sh= 0;
	
	//Textures
	public Texture TextureBackgroundImage;
	public Texture TextureOptionsImage;
	public Texture TextureOnImage;
	public Texture TextureOffImage;
	public Texture TextureMusic;
	public Texture TextureSound;
	public Texture TextureSteering;
	public Texture TextureTiltOn;
	public Texture TextureTiltOff;
	public Texture TextureWheelOn;
	public Texture TextureWheelOff;

	//Styles
	public GUIStyle StyleButtonBack ;
	public GUIStyle StyleButtonMusic ;
	public GUIStyle StyleButtonSound ;
	public GUIStyle StyleButtonSteering ;
	public GUIStyle StyleButtonTilt ;
	public GUIStyle StyleButtonWheel ;
	
	//AudioSources
	public AudioSource ClickSoundAudioSource ;

	//Loading screen
	private bool LoadingScreenOn = false;
	public Texture TextureLoadingScreen;

	/// <summary>
	/// Rebuilt on every pass from the current screen size so the layout scales with resolution.
	/// </summary>
	public void OnGUI ()
    { //This function is called every frame to do the actual drawing of the GUI
		
	sw = UnityEngine.Screen.width ;
	sh = UnityEngine.Screen.height ;

	GUI.DrawTexture(new Rect(0,0,sw,sh),TextureBackgroundImage);
	
	GUI.DrawTexture(new Rect(sw * 0.325f ,sh * 0,sw * 0.36f,sh *0.17f),TextureOptionsImage);
		
	float xPosLabelRatio = 0.23f ;
	float wLabelRatio =  0.2f ;
	float hLabelRatio = 0.1f ;
	
  	GUI.DrawTexture(new Rect(sw * xPosLabelRatio,sh * 0.27f,sw * wLabelRatio,sh * hLabelRatio),TextureMusic);
	
	GUI.DrawTexture(new Rect(sw * xPosLabelRatio,sh * 0.4f,sw * wLabelRatio,sh * hLabelRatio),TextureSound);	
	
	GUI.DrawTexture(new Rect(sw * xPosLabelRatio,sh * 0.53f,sw * wLabelRatio,sh * hLabelRatio),TextureSteering);
	
        // Make the OnOff, Music button. if it is pressed, music sound enable or disable
        if (GUI.Button(new Rect((sw * (xPosLabelRatio + 0.19f)), (sh * 0.25f),((sw * 0.07f)),(sh * 0.135f)),"",StyleButtonMusic))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			// The button's background texture holds the on/off state; Awake sets it from
			// PlayerPrefs, so a background that is neither texture makes the tap do nothing.
			if(StyleButtonMusic.normal.background == TextureOnImage) 
			{ 
				// The cast needs TextureOffImage to be a Texture2D, or it throws.
				StyleButtonMusic.normal.background = (Texture2D)TextureOffImage;  
				PlayerPrefs.SetInt("MusicOn",0);
				if(JukeboxScript.instance != null ) 
				{  JukeboxScript.instance.Pause(); }
			}
			else if(StyleButtonMusic.normal.background == TextureOffImage ) 
			{ 
				StyleButtonMusic.normal.background = (Texture2D)TextureOnImage;  
				PlayerPrefs.SetInt("MusicOn",1);
				if(JukeboxScript.instance != null ) 
				{ JukeboxScript.instance.Play(); }
			}
        }
		
	
		// Make the OnOff, Sound button. if it is pressed, game sound enable or disable

        if (GUI.Button(new Rect((sw * (xPosLabelRatio + 0.19f)), (sh * 0.38f),((sw * 0.07f)),(sh * 0.135f)),"",StyleButtonSound))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			if(StyleButtonSound.normal.background == TextureOnImage) 
			{ 
				StyleButtonSound.normal.background = (Texture2D)TextureOffImage; 
				// Saved at once; every click-sound check reads "SFX" straight from PlayerPrefs.
				PlayerPrefs.SetInt ("SFX",0);
				
			}
			else if(StyleButtonSound.normal.background == TextureOffImage ) 
			{ 
				StyleButtonSound.normal.background = (Texture2D)TextureOnImage;  
				PlayerPrefs.SetInt ("SFX",1);
			}
        }
		
		// Make the Tilt and Wheel buttons. the chosen steering is saved and read when a level is loaded
        if (GUI.Button(new Rect((sw * (xPosLabelRatio + 0.19f)), (sh * 0.51f),((sw * 0.07f)),(sh * 0.135f)),"",StyleButtonTilt))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			PlayerPrefs.SetInt("Steering",SteeringModeType.Tilt);
			StyleButtonTilt.normal.background = (Texture2D)TextureTiltOn;
			StyleButtonWheel.normal.background = (Texture2D)TextureWheelOff;
        }
		
        if (GUI.Button(new Rect((sw * (xPosLabelRatio + 0.27f)), (sh * 0.51f),((sw * 0.07f)),(sh * 0.135f)),"",StyleButtonWheel))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			PlayerPrefs.SetInt("Steering",SteeringModeType.Wheel);
			StyleButtonTilt.normal.background = (Texture2D)TextureTiltOff;
			StyleButtonWheel.normal.background = (Texture2D)TextureWheelOn;
        }
		
		// Make the Back button. if it is pressed, the PreSelectLevel scene is loaded
		if (GUI.Button(new Rect((sw * 0.6f),(sh * 0.62f),(sw * 0.15f),(sh * 0.13f)),"",StyleButtonBack))
        {
			if(PlayerPrefs.GetInt("SFX",1) != 0 && !ClickSoundAudioSource.isPlaying ) { ClickSoundAudioSource.Play(); }
			
			Application.LoadLevel ("PreSelectLevel");
        }
		
		    //LoadingScreen
		if (LoadingScreenOn)
		{
			GUI.depth = -10;
			GUI.Box(new Rect((Screen.width-TextureLoadingScreen.width)/2,(Screen.height-TextureLoadingScreen.height)/2,TextureLoadingScreen.width,TextureLoadingScreen.height), TextureLoadingScreen);
		}
		if(!Application.isLoadingLevel )
		{ LoadingScreenOn = false; }
		
    } //End of ONGUI
	
	
	public void Awake ()
    { //Only executed once when the screen is loaded
		
	//Music on or off
		bool IsPlaying = true; //this option is defined to make sure a specific MenuMusic is playing and if I keep on menu music, it is changed to true and changes will be made accordingly
		
		// Fades the menu music up only if music is on and it is already playing below its maximum.
		if(PlayerPrefs.GetInt("MusicOn",1) != 0 && JukeboxScript.instance != null && JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == IsPlaying )
		{
			float max = JukeboxScript.instance.MaxBackgroundMusicVolume;
			if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < max )
				StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());  
		}
		
        if(PlayerPrefs.GetInt("MusicOn",1) != 0 )
		{ 
			StyleButtonMusic.normal.background = (Texture2D)TextureOnImage;
			   
		}
        else if(PlayerPrefs.GetInt("MusicOn",1) == 0 )
		{ 
			StyleButtonMusic.normal.background = (Texture2D)TextureOffImage;
		} 
			
        //Sound FX on or off

        if(PlayerPrefs.GetInt("SFX",1) != 0 )
		{ StyleButtonSound.normal.background =  (Texture2D)TextureOnImage;   
		}
        else 
		{ StyleButtonSound.normal.background = (Texture2D)TextureOffImage;
		}
		
		
			// With no saved value, Wheel is the default; any other stored value leaves both button
			// backgrounds unchanged.
			if(PlayerPrefs.GetInt("Steering", SteeringModeType.Wheel) == SteeringModeType.Tilt)
			{
				StyleButtonTilt.normal.background = (Texture2D)TextureTiltOn;
				StyleButtonWheel.normal.background = (Texture2D)TextureWheelOff;
			}
			else if(PlayerPrefs.GetInt("Steering", SteeringModeType.Wheel) == SteeringModeType.Wheel)
			{
				StyleButtonTilt.normal.background = (Texture2D)TextureTiltOff;
				StyleButtonWheel.normal.background = (Texture2D)TextureWheelOn;
			}
		
		
    } //End of AWAKE	
	
} //End of script
