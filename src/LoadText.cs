/*
 * Fills its object's Text with a localized string from Say.ShowSay, optionally followed by a
 * PlayerPrefs value read as int, string or float. The text is rebuilt on Start, on every enable,
 * and whenever other code calls ShowText, for example after a language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadText : MonoBehaviour
{
	public enum texts
	{
		ints,
		str,
		floats
	}
	/// <summary>
	/// Index of the localized string passed to Say.ShowSay.
	/// </summary>
	public int NumTextXML;
	public string keyPrefs;
	public texts Prefs;
	/// <summary>
	/// When set, the stored int is passed through Cipher.Cip before display.
	/// </summary>
	public bool cript;

	void Start ()
	{
		ShowText();
	}

	void OnEnable()
	{
		ShowText();
	}

	public void ShowText()
	{
		// An empty key shows only the localized string, with no stored value appended.
		if (keyPrefs!=string.Empty)
		{switch(Prefs)
			{
				case texts.ints:
					if (!cript)
					{
						this.gameObject.GetComponent<Text>().text = Say.ShowSay(NumTextXML) + PlayerPrefs.GetInt(keyPrefs).ToString();
					}
					else
					{
						this.gameObject.GetComponent<Text>().text = Say.ShowSay(NumTextXML) + Cipher.Cip(PlayerPrefs.GetInt(keyPrefs)).ToString();
					}
				break;
				
				case texts.str:
					this.gameObject.GetComponent<Text>().text = Say.ShowSay(NumTextXML) + PlayerPrefs.GetString(keyPrefs);
				break;
			
				case texts.floats:
					this.gameObject.GetComponent<Text>().text = Say.ShowSay(NumTextXML) + PlayerPrefs.GetFloat(keyPrefs).ToString();
				break;
			}
		}
		else
		{
			this.gameObject.GetComponent<Text>().text = Say.ShowSay(NumTextXML);
		}
	}

	/// <summary>
	/// Uses num for this one redraw without storing it, so the next Start or OnEnable shows
	/// NumTextXML again.
	/// </summary>
	public void ShowText(int num)
	{
		if (keyPrefs!=string.Empty)
		{
			switch(Prefs)
			{
			case texts.ints:
				if (!cript)
				{
					this.gameObject.GetComponent<Text>().text = Say.ShowSay(num) + PlayerPrefs.GetInt(keyPrefs).ToString();
				}
				else
				{
					this.gameObject.GetComponent<Text>().text = Say.ShowSay(num) + Cipher.Cip(PlayerPrefs.GetInt(keyPrefs)).ToString();
				}
				break;
				
			case texts.str:
				this.gameObject.GetComponent<Text>().text = Say.ShowSay(num) + PlayerPrefs.GetString(keyPrefs);
				break;
				
			case texts.floats:
				this.gameObject.GetComponent<Text>().text = Say.ShowSay(num) + PlayerPrefs.GetFloat(keyPrefs).ToString();
				break;
			}
		}
		else
		{
			this.gameObject.GetComponent<Text>().text = Say.ShowSay(num);
		}
	}

	void Update ()
	{
	}


}
