/*
 * Detects when the player's car is parked inside this trigger zone. Each of four wheel colliders,
 * told apart by tag, sets its own flag on entering and clears it on leaving. On each physics step,
 * once all four flags are set and the car has nearly stopped, it marks the race finished and the
 * level completed through static flags on LapTimeManagerScript. It also sounds the horn if sound
 * effects are on.
 */
using UnityEngine;

[System.Serializable]
public class TargetSlotScript : MonoBehaviour
{
	public LapTimeManagerScript LapTimeManager;
    public GameObject CarGameObject;
	
	public bool LeftFrontIsInTheTargetSlot;
	public bool LeftRearIsInTheTargetSlot;
	public bool RightFrontIsInTheTargetSlot;
	public bool RightRearIsInTheTargetSlot;
		
	public AudioSource HornSoundAudioSource;
	
	public void  Awake (){
    // Looks objects up by name, so a "LapTimeManager" object and a car named "Car0" must exist in
    // the scene when this runs.
    LapTimeManager = (LapTimeManagerScript) GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
    CarGameObject = GameObject.Find("Car0");
    }
	
	public void  OnTriggerEnter ( Collider other  )
	{
		
    if (other.tag == "ColliderLeftFront") LeftFrontIsInTheTargetSlot = true;
    else if (other.tag == "ColliderLeftRear") LeftRearIsInTheTargetSlot = true;
    else if (other.tag == "ColliderRightFront") RightFrontIsInTheTargetSlot = true;
    else if (other.tag == "ColliderRightRear") RightRearIsInTheTargetSlot = true;
	}
	
	public void  OnTriggerExit ( Collider other  )
	{
	    if (other.tag == "ColliderLeftFront") LeftFrontIsInTheTargetSlot = false;
	    else if (other.tag == "ColliderLeftRear") LeftRearIsInTheTargetSlot = false;
	    else if (other.tag == "ColliderRightFront") RightFrontIsInTheTargetSlot = false;
	    else if (other.tag == "ColliderRightRear") RightRearIsInTheTargetSlot = false;
	}
	
	public void  FixedUpdate ()
	{
			if (LeftFrontIsInTheTargetSlot && LeftRearIsInTheTargetSlot
	        && RightFrontIsInTheTargetSlot && RightRearIsInTheTargetSlot)
			{
	   
	         // Also the velocity is 0 now 
	         // if velocity is 0 then the race is finished
			
			if (CarGameObject.rigidbody.velocity.sqrMagnitude < 0.05f && !LapTimeManagerScript.RaceFinishedForPlayer)
	         {							
				if (PlayerPrefs.GetInt("SFX", 1) != 0)
				{
					if (!HornSoundAudioSource.isPlaying)
					{
						HornSoundAudioSource.Play();    
					}
				}
										
	            LapTimeManagerScript.RaceFinishedForPlayer = true;
				
				LapTimeManagerScript.LevelCompleted = true;
			}
	    }
	}
}
