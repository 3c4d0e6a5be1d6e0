/*
 * Scales an int by three, and back by integer division.
 */
using UnityEngine;

public class Cipher {
	
	public static int Cip(int x)
	{
		return x * 3;
	}
	
	public static int UnCip(int x)
	{
		return x / 3;
	}
}
