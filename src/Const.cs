using UnityEngine;

/// <summary>
/// Settings shared by every script. The defaults are the ones EnterNameWin.SetDefOptions stores;
/// the options window and opt_load change them.
/// </summary>
public class Const
{
	public static int QualityLevel = 3;
	public static float volumeFx = 1.0f;
	public static float volumeMusic = 0.7f;
	// Siren loudness factor.
	public static float volumeS = 1.0f;
	public static float ScaleFactor = 1f;
	// Sphere scale in landscape (Norm) and portrait (Mini), times ScaleFactor.
	public static Vector3 ScaleFactorNorm = new Vector3(1f, 1f, 1f);
	public static Vector3 ScaleFactorMini = new Vector3(0.8f, 0.8f, 0.8f);
	public static bool SoundSiren = true;
	public static bool SoundCollision = true;
	public static bool SoundSelect = true;
	public static bool Effects = true;
	public static float StartSpeed;
	public static float TimeOpenMessageBox = 0.3f;
	public static string pageUrl = "http://gamestudio.example/spheres";
}
