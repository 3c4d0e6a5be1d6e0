/*
 * When enabled, shows the PlayerPrefs value stored under key in the sibling Text, read as the type
 * ch selects and followed by add.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadPrafs : MonoBehaviour
{

	public string key;
	public chose ch;
	public bool cipher;

	public string add;

	public enum chose{
		Int,
		String,
		Float	
	}

	void OnEnable()
	{
		switch (ch) {
		
		case chose.Float:
			
			GetComponent<Text> ().text = PlayerPrefs.GetFloat (key).ToString () + add;
			break;
			
		case chose.Int:

			if(!cipher){
				GetComponent<Text> ().text = PlayerPrefs.GetInt (key).ToString () + add;
			}else{
				// With cipher set, a stored 5 is displayed as 15.
				GetComponent<Text> ().text = Cipher.Cip(PlayerPrefs.GetInt (key)).ToString () + add;
			}
			break;
			
		case chose.String:
			GetComponent<Text> ().text = PlayerPrefs.GetString (key) + add;
			break;
			
		}
	}
}
