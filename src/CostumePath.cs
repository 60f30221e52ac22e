using System;

/// <summary>
/// The Resources paths of one costume's sprites, one for each part of the blacksmith.
/// </summary>
[Serializable]
public class CostumePath
{
	public string torso;
	public string head;
	public string nose;
	public string mouthNormal;
	public string mouthExplosion;
	public string mustache;
	public string eye;
	public string eyeLeft;
	public string eyeRight;
	public string eyeCenter;
	public string eyebrowLeft;
	public string eyebrowRight;
	public string eyebrowCenter;
	public string pupil;
	public string handLeft;
	public string handRight;
	public string gloveLeft;
	public string gloveRight;
	public string pliers1;
	public string pliers2;
	public string hammer;
	public string gadgetLeft;
	public string gadgetRight;
}
