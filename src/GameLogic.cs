/*
 * Static fields hold game-wide state shared without references. Generator's coroutines stop while
 * pausa or Menu is set, and Fail fills the best-result fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLogic
{
	public static bool MouseEnabled = false;
	public static string nameEye;
	public static int[] Cost = {1000, 1500, 3500, 10000, 5000};
	public static bool pausa;
	public static bool Menu;
	public static bool BestTime;
	public static bool BestScore;
	public static int BestTimeInt;
	public static int BestScoreInt;
	public static string flag;
	public static string platform;
	public static bool starterGame;
}
