using System;
/// <summary>
/// These values are stored as ints, so Tilt and Wheel must stay distinct.
/// </summary>
[System.Serializable]
public class SteeringModeType
{
    // is tilt (gyroscope) in Main Menu -> Options
    [System.NonSerialized]
	public static int Tilt = 0;
	
    // is via wheel in Main Menu -> Options
    [System.NonSerialized]
	public static int Wheel = 1;
}
