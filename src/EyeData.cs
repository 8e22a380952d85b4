/*
 * Data record for an eye prop, with separate left and right eye paths and colours and a flag for
 * single-colour eyes.
 */
using System;

public class EyeData
{
	public string Id; 
	public string Name; 
	public int Index; 
	public string Category; 
	public string IconPath; 
	public string ResType; 
	public EUnlockType UnlockType; 
	public int UnlockValue; 
	public string ResPath; 
	public string LeftEyePath;
	public string RightEyePath;
	public string LeftColor;
	public string RightColor;
	public bool SingleColor;
}
