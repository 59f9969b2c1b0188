using UnityEngine;

/// <summary>
/// Follows the car "Car0" from behind at a fixed distance. x is the view angle: the camera is
/// raised by x degrees and pitched down x degrees to look at the car, Angle0 for the chase view
/// and Angle1 for the top view.
/// </summary>
public class CameraScript : MonoBehaviour
{
	public static float Angle0 = 30;
	public static float Angle1 = 90;
	
	public float x = Angle0;
	
	private Transform CarTransform;
	private float Distance = 10;
	
	public void Awake ()
	{
		CarTransform = GameObject.Find("Car0").transform;
	}
	
	public void LateUpdate ()
	{
		// Runs after the car has moved in Update, so the camera does not lag a frame behind.
		float heading = CarTransform.eulerAngles.y * Mathf.Deg2Rad;
		float behind = Distance * Mathf.Cos(x * Mathf.Deg2Rad);
		float above = Distance * Mathf.Sin(x * Mathf.Deg2Rad);
		
		Vector3 CarPosition = CarTransform.position;
		transform.position = new Vector3(CarPosition.x - behind * Mathf.Sin(heading), CarPosition.y + above, CarPosition.z - behind * Mathf.Cos(heading));
		transform.eulerAngles = new Vector3(x, CarTransform.eulerAngles.y, 0);
	}
}
