using System;
/// <summary>
/// These values are stored as ints, so Full and Half must stay distinct.
/// </summary>
[System.Serializable]
public class ClassSteeringWheelTypes
{
    // is full size wheel with background and rotation if turned (full) - Main Menu -> Options
    [System.NonSerialized]
	public static int Full = 1;
	
    // is full size wheel with background wheel with no rotation (half)
    [System.NonSerialized]
	public static int Half = 0; 
}
