/*
 * Keeps up to max characters of text that are not in ban, and returns them if more than two
 * remain; otherwise it returns an empty string.
 */
using UnityEngine;

public class StringFilter {
	
	public static string filter(string text,int max)
	{
		string ban = "~`|•√π÷×{}£¢€°^[]™®©¶<>$%&+()!':;/?№\\ ";
		string am = string.Empty;
		bool b = true;
		
		for(int i = 0; i < text.Length; i++)
		{
			
			for(int a = 0; a< ban.Length;a++)
			{
				if(text[i] != ban[a])
				{
					b = false;
				}else{
					b = true;
					// Ends the inner scan on a match, so b stays true for this character.
					a = ban.Length;
				}
			}
			
			if(!b && am.Length < max)
			{
				am = am+text[i];
			}
			
			if(am.Length == max)
			{
				i = text.Length;
			}
			
			
		}
		
		if(am.Length > 2)
		{
			return am;
		}else{
			return string.Empty;
		}
	}
}
