/*
 * Turns on-screen touches into driving input and draws the in-race pause, back and steering wheel
 * GUI. Awake finds the scene's GUITextures, scales them to screen width, places the brake and
 * wheel for the steering mode read from PlayerPrefs, and caches the wheel's pixel size and
 * position. On Android, Update hit-tests every touch each frame, sets the pedal flags and turns
 * wheel touches into TurningRatio and TextureWheelRotAngle. OnGUI reads TextureWheelRotAngle to
 * draw the rotated wheel and toggles the global Time.timeScale and AudioListener.pause for pause.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TouchInputScript : MonoBehaviour
{
	public LapTimeManagerScript LapTimeManager;
	public CameraScript ScriptForCamera;
	
	/// <summary>
	/// Screen size in pixels, refreshed at the start of each OnGUI call.
	/// </summary>
	private float sw;
	private float sh;
	
	public GUITexture GUITextureButtonBrake;
	public GUITexture GUITextureButtonGas;
	public GUITexture GUITextureCameraIcon0;
	public GUITexture GUITextureCameraIcon1;
	
	public Texture2D TextureTextGamePaused;
	
	public Texture2D TextureButtonPause;
	public Texture2D TextureButtonBack;
	
	private bool GamePaused = false;
	
	public GUIStyle StyleButtonPause;
	
	/// <summary>
	/// Fractions of screen width and height, not pixels; OnGUI multiplies them by sw and sh.
	/// </summary>
	private float ButtonPauseWidth;
	private float ButtonPauseHeight;
	
	public GUIStyle StyleButtonBack;
	
	private float ButtonBackWidth;
	private float ButtonBackHeight;
	
	public Texture2D TextureWheel;
	public GUITexture GUITextureWheel;
	public GUITexture GUITextureWheelHelper;
	
	/// <summary>
	/// Pixel size and position of the wheel texture, cached in Awake after scaling; OnGUI uses them
	/// to place and pivot the drawn wheel.
	/// </summary>
	public float GUITextureWheelWidthInPixels;
	public float GUITextureWheelHeightInPixels;
	public float GUITextureWheelWidthHalfInPixels;
	public float GUITextureWheelHeightHalfInPixels;
	
	public float GUITextureWheelPosXInPixels;
	public float GUITextureWheelPosYInPixels;
	
	/// <summary>
	/// Degrees the drawn wheel is rotated by in OnGUI; set only in Update.
	/// </summary>
	private float TextureWheelRotAngle;
	Vector2 pivotPoint;
	
	public bool BrakePedalTouched = false;
	public bool GasPedalTouched = false;
	
	public bool WheelTouched = false;
	
	/// <summary>
	/// Time scale seen at Awake, restored when unpausing or leaving the race.
	/// </summary>
	private float DefaultTimeScale;
	
	public int SteeringMode;
	
	public int SteeringWheelType;
	public float TurningRatio;
	
	public float NewRotationAngleInDegrees;
	public float RotationAngleInDegrees;
	// Below 0 while the wheel is not held.
	public float PreviousRotationAngleInDegrees = -1;
	
	/// <summary>
	/// Clamp for RotationAngleInDegrees with the full wheel; scale from TurningRatio to drawn
	/// degrees with the half wheel.
	/// </summary>
	public float MaximumAngle;
	
	public float RevertSpeed;
	
	public GUIText GUITextHelper;
	
	private float posX;
	private float posY;
	
	public void OnGUI()
	{
		sw = Screen.width;
		sh = Screen.height;
		
		if(GamePaused == true)
		{
			GUI.DrawTexture(new Rect(sw * 0.25f, sh * 0.35f, sw * 0.5f, sh * 0.18f), TextureTextGamePaused, ScaleMode.ScaleToFit, true, 0);
		}
		
		ButtonPauseWidth = 0.08f;
		ButtonPauseHeight = 0.15f;
		
		if(GUI.Button(new Rect(sw * 0.91f, sh * 0.01f, sw * ButtonPauseWidth, sh * ButtonPauseHeight), TextureButtonPause, StyleButtonPause))
		{
			// A zero time scale means paused, so the button resumes; otherwise it pauses, unless
			// LapTimeManagerScript.LoadResultsSceneCalled is already set.
			if(Time.timeScale == 0)
			{
				Time.timeScale = DefaultTimeScale;
				GamePaused = false;
				// Both keys default to 1, so audio is paused and resumed unless both music and SFX
				// are switched off.
				if(PlayerPrefs.GetInt("MusicOn", 1) != 0 || PlayerPrefs.GetInt("SFX", 1) != 0) AudioListener.pause = false;
			}
			else
			{
				if(!LapTimeManagerScript.LoadResultsSceneCalled)
				{
					Time.timeScale = 0;
					GamePaused = true;
					if(PlayerPrefs.GetInt("MusicOn", 1) != 0 || PlayerPrefs.GetInt("SFX", 1) != 0) AudioListener.pause = true;
				}
			}
		}
		
		ButtonBackWidth = 0.08f;
		ButtonBackHeight = 0.15f;
		
		if(GUI.Button(new Rect(sw * 0.825f, sh * 0.01f, sw * ButtonBackWidth, sh * ButtonBackHeight), TextureButtonBack, StyleButtonBack))
		{
			// Time.timeScale and AudioListener.pause are global and outlive the scene load, so a
			// paused game restores both before loading.
			if(GamePaused == true)
			{
				Time.timeScale = DefaultTimeScale;
				AudioListener.pause = false;
				Application.LoadLevel("SelectLevel");
			}
			else if(!GamePaused)
			{
				Application.LoadLevel("SelectLevel");
			}
		}
		
		if(SteeringMode == SteeringModeType.Wheel)
		{
			// GUITexture positions count up from the bottom while GUI counts down from the top, so
			// the y is flipped to find the wheel centre.
			pivotPoint = new Vector2(GUITextureWheelPosXInPixels + GUITextureWheelWidthHalfInPixels, Screen.height - GUITextureWheelPosYInPixels - GUITextureWheelHeightHalfInPixels);
			// This changes GUI.matrix for the rest of this OnGUI call, so the wheel must be the
			// last thing drawn.
			GUIUtility.RotateAroundPivot(TextureWheelRotAngle, pivotPoint);
			
			GUI.DrawTexture(new Rect(GUITextureWheelPosXInPixels, sh - GUITextureWheelPosYInPixels - GUITextureWheelHeightInPixels, GUITextureWheelWidthInPixels, GUITextureWheelHeightInPixels), TextureWheel, ScaleMode.ScaleToFit, true, 0);
		}
	}
	
	public void Awake()
	{
		LapTimeManager = GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript)) as LapTimeManagerScript;
		ScriptForCamera = GameObject.Find("Main Camera").GetComponent(typeof(CameraScript)) as CameraScript;
		// Captured before anything can pause, so it holds the running time scale.
		DefaultTimeScale = Time.timeScale;
	
		// InitializeGUITextures must run before scaling and positioning, as they use the
		// references it sets; scaling must precede the pixelInset reads below.
		LoadTextures();
		InitializeGUITextures();
		ScaleGUITextures();
		
		SteeringMode = PlayerPrefs.GetInt("Steering", SteeringModeType.Wheel);
		
		if(SteeringMode == SteeringModeType.Tilt)
		{
			Vector3 BrakePosition = GUITextureButtonBrake.transform.position;
			// Tilt mode has no wheel, so the brake moves to the bottom left corner.
			BrakePosition.x = 0.03f;
			BrakePosition.y = 0.01f;
			BrakePosition.z = 0;
			GUITextureButtonBrake.transform.position = BrakePosition;
		}
		else if(SteeringMode == SteeringModeType.Wheel)
		{
			//2 types of the steering wheel: 1. Half circle (-45 degrees on the left, +45 degrees on the right, just like a real steering wheel)
			//2. Full circle (-infinity degrees on the left, +infinity degrees on the right) 
			
			SteeringWheelType = ClassSteeringWheelTypes.Full;
			
			//Revert speed - how fast will the wheel revert after let go
			RevertSpeed = 5f;
			
			if(SteeringWheelType == ClassSteeringWheelTypes.Full)
			{
				MaximumAngle = 360;
				
				Vector3 WheelPosition = GUITextureWheel.transform.position;
				WheelPosition.y = -0.025f;
				GUITextureWheel.transform.position = WheelPosition;
				Vector3 WheelHelperPosition = GUITextureWheelHelper.transform.position;
				WheelHelperPosition.y = -0.025f;
				GUITextureWheelHelper.transform.position = WheelHelperPosition;
			}
			else if(SteeringWheelType == ClassSteeringWheelTypes.Half)
			{
				MaximumAngle = 90;
				
				Vector3 WheelPosition = GUITextureWheel.transform.position;
				WheelPosition.y = -0.25f;
				GUITextureWheel.transform.position = WheelPosition;
				Vector3 WheelHelperPosition = GUITextureWheelHelper.transform.position;
				WheelHelperPosition.y = -0.25f;
				GUITextureWheelHelper.transform.position = WheelHelperPosition;
			}
			
			Vector3 BrakePosition = GUITextureButtonBrake.transform.position;
			BrakePosition.x = 0.72f;
			BrakePosition.y = 0.01f;
			BrakePosition.z = 0;
			GUITextureButtonBrake.transform.position = BrakePosition;
		}
		
		// Read after ScaleGUITextures, so these are scaled pixel sizes.
		GUITextureWheelWidthInPixels = GUITextureWheel.guiTexture.pixelInset.width;
		GUITextureWheelHeightInPixels = GUITextureWheel.guiTexture.pixelInset.height;
		
		GUITextureWheelWidthHalfInPixels = GUITextureWheelWidthInPixels / 2;
		GUITextureWheelHeightHalfInPixels = GUITextureWheelHeightInPixels / 2;
		
		// Transform positions are fractions of the screen, so multiplying gives pixels.
		GUITextureWheelPosXInPixels = GUITextureWheel.transform.position.x * Screen.width;
		GUITextureWheelPosYInPixels = GUITextureWheel.transform.position.y * Screen.height;
		
		// Half the size difference, as a screen fraction; moving the helper left and down by it
		// puts its centre on the wheel's centre. Example: helper 300 px, wheel 200 px, screen 1000
		// px gives 0.05, so a wheel at x 0.1 puts the helper at 0.05.
		var dis1 = (GUITextureWheelHelper.guiTexture.pixelInset.width - GUITextureWheel.guiTexture.pixelInset.width) / 2 / Screen.width;
		
		Vector3 HelperPositionX = GUITextureWheelHelper.transform.position;
		HelperPositionX.x = GUITextureWheel.transform.position.x - dis1;
		GUITextureWheelHelper.transform.position = HelperPositionX;
		
		var dis2 = (GUITextureWheelHelper.guiTexture.pixelInset.height - GUITextureWheel.guiTexture.pixelInset.height) / 2 / Screen.height;
		
		Vector3 HelperPositionY = GUITextureWheelHelper.transform.position;
		HelperPositionY.y = GUITextureWheel.transform.position.y - dis2;
		GUITextureWheelHelper.transform.position = HelperPositionY;
	}
	
	public void Update()
	{
		// Touch handling runs only on Android; elsewhere the flags keep their last values.
		if(Application.platform == RuntimePlatform.Android)
		{
			// Flags are cleared each frame and set again only by touches present this frame.
			WheelTouched = false;
			
			BrakePedalTouched = false;
			GasPedalTouched = false;
			
			if(SteeringMode == SteeringModeType.Tilt)
			{
				foreach (Touch t in Input.touches)
				{
					// The false check keeps a hit from an earlier touch from being cleared by a
					// later touch that misses.
					if(BrakePedalTouched == false) BrakePedalTouched = GUITextureButtonBrake.HitTest(t.position);
					if(GasPedalTouched == false) GasPedalTouched = GUITextureButtonGas.HitTest(t.position);
				}
			}
			else if(SteeringMode == SteeringModeType.Wheel)
			{
				foreach (Touch t in Input.touches)
				{
					if(SteeringWheelType == ClassSteeringWheelTypes.Full)
					{
						if(GUITextureWheelHelper.guiTexture.HitTest(t.position))
						{
							WheelTouched = true;
							
							// Offset of the touch from the helper's centre in pixels, so the angle
							// below is measured around the wheel's centre.
							posX = t.position.x - GUITextureWheelHelper.guiTexture.pixelInset.width / 2 - GUITextureWheelHelper.transform.position.x * Screen.width;
							posY = t.position.y - GUITextureWheelHelper.guiTexture.pixelInset.height / 2 - GUITextureWheelHelper.transform.position.y * Screen.height;
							
							// Vector3.Angle is unsigned, 0 at straight up to 180 at straight down,
							// so it cannot tell left from right by itself.
							NewRotationAngleInDegrees = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(posX, posY, 0));
							// A grab that begins this frame has turned nothing yet.
							if(PreviousRotationAngleInDegrees < 0) PreviousRotationAngleInDegrees = NewRotationAngleInDegrees;
							
							// The side of the touch sets the sign. Example: previous 30, new 40 on
							// the right gives +10; the same change on the left gives -10.
							if(posX > 0) RotationAngleInDegrees += NewRotationAngleInDegrees - PreviousRotationAngleInDegrees;
							else RotationAngleInDegrees -= NewRotationAngleInDegrees - PreviousRotationAngleInDegrees;
							
							// With MaximumAngle 360 the wheel stops after one full turn either
							// way.
							if(RotationAngleInDegrees > MaximumAngle) RotationAngleInDegrees = MaximumAngle;
							else if(RotationAngleInDegrees < -MaximumAngle) RotationAngleInDegrees = -MaximumAngle;
							
							PreviousRotationAngleInDegrees = NewRotationAngleInDegrees;
						}
					}
					else if(SteeringWheelType == ClassSteeringWheelTypes.Half)
					{
						if(GUITextureWheelHelper.guiTexture.HitTest(t.position))
						{
							WheelTouched = true;
							
							posX = t.position.x - GUITextureWheelHelper.guiTexture.pixelInset.width / 2 - GUITextureWheelHelper.transform.position.x * Screen.width;
							
							// Horizontal offset over half the wheel width. Example: wheel 200 px
							// wide, touch 50 px right of centre gives 0.5, drawn as 0.5 * 90 = 45
							// degrees.
							TurningRatio = posX / (GUITextureWheel.guiTexture.pixelInset.width / 2);
							
							if(TurningRatio < -1) TurningRatio = -1;
							else if(TurningRatio > 1) TurningRatio = 1;
						}
					}
					
					if(BrakePedalTouched == false) BrakePedalTouched = GUITextureButtonBrake.HitTest(t.position);
					if(GasPedalTouched == false) GasPedalTouched = GUITextureButtonGas.HitTest(t.position);
					// Whichever camera icon is hit later in the touch list wins for this frame.
					if(GUITextureCameraIcon0.HitTest(t.position)) ScriptForCamera.x = CameraScript.Angle0;
					if(GUITextureCameraIcon1.HitTest(t.position)) ScriptForCamera.x = CameraScript.Angle1;
				}
				
				if(WheelTouched)
				{
					if(SteeringWheelType == ClassSteeringWheelTypes.Full) TextureWheelRotAngle = RotationAngleInDegrees;
					if(SteeringWheelType == ClassSteeringWheelTypes.Half) TextureWheelRotAngle = TurningRatio * MaximumAngle;
				}
				
				if(!WheelTouched)
				{
					if(SteeringWheelType == ClassSteeringWheelTypes.Full)
					{
						// Eases toward zero each frame. Example: speed 5 at 60 fps gives t about
						// 0.083, so 100 becomes about 91.7; Mathf.Lerp clamps t at 1, so a frame
						// of 0.2 s or longer snaps straight to zero.
						RotationAngleInDegrees = Mathf.Lerp(RotationAngleInDegrees, 0, RevertSpeed * Time.deltaTime);
						// This marks the wheel as let go (Vector3.Angle is never below 0), so the
						// next grab measures its change from its own first touch angle.
						PreviousRotationAngleInDegrees = -1;
						TextureWheelRotAngle = RotationAngleInDegrees;
					}
					
					// With no finger down the half wheel reverts below, so here only fingers off
					// the wheel revert it.
					if(SteeringWheelType == ClassSteeringWheelTypes.Half && Input.touchCount > 0)
					{
						// Same easing as the full wheel, applied to the ratio rather than to
						// degrees.
						TurningRatio = Mathf.Lerp(TurningRatio, 0, RevertSpeed * Time.deltaTime);
						TextureWheelRotAngle = TurningRatio * MaximumAngle;
					}
				}
				
				if(Input.touchCount == 0 && SteeringWheelType == ClassSteeringWheelTypes.Half)
				{
					TurningRatio = Mathf.Lerp(TurningRatio, 0, RevertSpeed * Time.deltaTime);
					TextureWheelRotAngle = TurningRatio * MaximumAngle;
				}
				
				// Maps the clamped angle to a ratio between -1 and 1; example: 180 degrees over
				// 360 gives 0.5.
				if(SteeringWheelType == ClassSteeringWheelTypes.Full) TurningRatio = RotationAngleInDegrees / MaximumAngle;
			}
		}
	}
	
	/// <summary>
	/// Scales sizes against an 800 px wide layout; example: a 1600 px wide screen gives factor 2,
	/// so a 100 px inset becomes 200 px. Only width and height change, and the height also follows
	/// screen width.
	/// </summary>
	public void ScaleGUITextures()
	{
		float scalingFactorWidth = 800;
		float ScaleFactor = Screen.width / scalingFactorWidth;
		
		Rect WheelInset = GUITextureWheel.pixelInset;
		WheelInset.width = WheelInset.width * ScaleFactor;
		WheelInset.height = WheelInset.height * ScaleFactor;
		GUITextureWheel.pixelInset = WheelInset;
		
		Rect WheelHelperInset = GUITextureWheelHelper.pixelInset;
		WheelHelperInset.width = WheelHelperInset.width * ScaleFactor;
		WheelHelperInset.height = WheelHelperInset.height * ScaleFactor;
		GUITextureWheelHelper.pixelInset = WheelHelperInset;
		
		Rect BrakeInset = GUITextureButtonBrake.pixelInset;
		BrakeInset.width = BrakeInset.width * ScaleFactor;
		BrakeInset.height = BrakeInset.height * ScaleFactor;
		GUITextureButtonBrake.pixelInset = BrakeInset;
		
		Rect GasInset = GUITextureButtonGas.pixelInset;
		GasInset.width = GasInset.width * ScaleFactor;
		GasInset.height = GasInset.height * ScaleFactor;
		GUITextureButtonGas.pixelInset = GasInset;
		
		Rect CameraIcon0Inset = GUITextureCameraIcon0.pixelInset;
		CameraIcon0Inset.width = CameraIcon0Inset.width * ScaleFactor;
		CameraIcon0Inset.height = CameraIcon0Inset.height * ScaleFactor;
		GUITextureCameraIcon0.pixelInset = CameraIcon0Inset;
		
		Rect CameraIcon1Inset = GUITextureCameraIcon1.pixelInset;
		CameraIcon1Inset.width = CameraIcon1Inset.width * ScaleFactor;
		CameraIcon1Inset.height = CameraIcon1Inset.height * ScaleFactor;
		GUITextureCameraIcon1.pixelInset = CameraIcon1Inset;
	}
	
	public void LoadTextures()
	{
		// Each texture is loaded by name from a Resources folder; a missing one leaves the field
		// null.
		TextureTextGamePaused = Resources.Load("GamePaused", typeof(Texture2D)) as Texture2D;
		TextureButtonPause = Resources.Load("ButtonPause", typeof(Texture2D)) as Texture2D;
		TextureButtonBack = Resources.Load("ButtonBack", typeof(Texture2D)) as Texture2D;
		TextureWheel = Resources.Load("Wheel512x512", typeof(Texture2D)) as Texture2D;
	}
	
	public void InitializeGUITextures()
	{
		// Each object is looked up by its scene name; the casts yield null if the component is
		// absent.
		GUITextureButtonBrake = GameObject.Find("ButtonBrake").GetComponent(typeof(GUITexture)) as GUITexture;
		GUITextureButtonGas = GameObject.Find("ButtonGas").GetComponent(typeof(GUITexture)) as GUITexture;
		GUITextureWheel = GameObject.Find("GUITextureWheel").GetComponent(typeof(GUITexture)) as GUITexture;
		GUITextureWheelHelper = GameObject.Find("GUITextureWheelHelper").GetComponent(typeof(GUITexture)) as GUITexture;
		GUITextureCameraIcon0 = GameObject.Find("CameraIcon0").GetComponent(typeof(GUITexture)) as GUITexture;
		GUITextureCameraIcon1 = GameObject.Find("CameraIcon1").GetComponent(typeof(GUITexture)) as GUITexture;
	}
}
