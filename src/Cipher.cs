using UnityEngine;

public class Cipher {
	
	/// <summary>
	/// Multiplies by 3, e.g. 7 gives 21; the unchecked int wraps on overflow.
	/// </summary>
	public static int Cip(int x)
	{
		int a = 3;
		int myInt = (x * a);
		
		return myInt;
	}
	
	public static int UnCip(int x)
	{
		
		int a = 3;
		int myInt = x / a;
		
		return myInt;
	}
}
