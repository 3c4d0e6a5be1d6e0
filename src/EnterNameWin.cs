/*
 * Collects the player's name on first launch and goes straight to a menu on later launches. Start
 * checks the stored prefs: a saved public name sends the stored private name through Do, which
 * opens MainMenu or Flag; no saved name resets the settings and opens the touch keyboard. The name
 * is built in s from one of three sources: the touch keyboard on iPhone and Android, MobileButton
 * from on-screen keys, or typed characters on Windows. Each source caps it near 12 characters. Do
 * accepts the name once more than two non-whitespace characters remain, stores it, and swaps win
 * for the chosen menu.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class EnterNameWin : MonoBehaviour
{
	public AudioSourceController m_Music;
	public Text ObjText;
	public GameObject models;
	public GameObject MainMenu;
	public GameObject win;
	public GameObject Flag;
	public GameObject defText;
	public GameObject board;
	private TouchScreenKeyboard keyboard;
	public string s = string.Empty;
	public bool mobile = true;

	void Start ()
	{
		s = string.Empty;
		ObjText = models.GetComponent<Text>();
		ObjText.text = s;

		Debug.Log(PlayerPrefs.GetString("NamePublic"));

		if (PlayerPrefs.GetString ("NamePublic") != string.Empty) {
			Debug.Log(PlayerPrefs.GetInt("flag"));
			// A private name written by Do carries ten digits, so Do passes its length check here
			// and only activates the menu. This window and Flag are then destroyed.
			if (PlayerPrefs.GetInt("flag") == 1)
			{
				s = PlayerPrefs.GetString ("NamePrivate");
				Do(MainMenu);
				Destroy(Flag);
				Destroy(gameObject);
			} else {
				s = PlayerPrefs.GetString("NamePrivate");
				Do(Flag);
			}
		} else {
			// SetDefOptions leaves its defaults in Const and in the quality settings, but
			// DeleteAll then removes every stored key, including the ones it just saved.
			SetDefOptions();
			PlayerPrefs.DeleteAll();
				keyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.ASCIICapable);
		}
	}

	void SetDefOptions()
	{
		PlayerPrefs.SetInt("s_quality", 3);    
		PlayerPrefs.SetFloat("s_volSounds", 1.0f);
		PlayerPrefs.SetFloat("s_volMusic", 0.7f);       
		PlayerPrefs.SetFloat("s_scaleFactor", 1f);
		PlayerPrefsX.SetBool("s_sirena", true);
		PlayerPrefsX.SetBool("s_collision", true);
		PlayerPrefsX.SetBool("s_sellect", true);
		PlayerPrefsX.SetBool("s_effects", true);
		PlayerPrefs.Save();

		Const.QualityLevel = PlayerPrefs.GetInt("s_quality");    
		Const.volumeFx = PlayerPrefs.GetFloat("s_volSounds");
		Const.volumeMusic = PlayerPrefs.GetFloat("s_volMusic");
		Const.ScaleFactor = PlayerPrefs.GetFloat("s_scaleFactor");
		Const.SoundSiren = PlayerPrefsX.GetBool("s_sirena");
		Const.SoundCollision = PlayerPrefsX.GetBool("s_collision");
		Const.SoundSelect = PlayerPrefsX.GetBool("s_sellect");
		Const.Effects = PlayerPrefsX.GetBool("s_effects");

		QualitySettings.SetQualityLevel (3, true);

		Debug.Log("Set default settings");
		Debug.Log(Const.volumeFx);
	}

	public void KeBoard()
	{
		keyboard = TouchScreenKeyboard.Open (ObjText.text, TouchScreenKeyboardType.ASCIICapable);
	}

	public void MobileButton(string c)
	{
		// Any text other than "<<" is appended whole, so a multi-character key pressed at length
		// 11 can push s past 12.
		if (c == "<<")
		{
			if (s.Length > 0)
			{
				s = s.Substring(0, s.Length - 1); 
			}
		} else {
			if (s.Length < 12)
			{
				s = s + c;    
			}  
		}   
	}

	public void Do(GameObject menu)
	{
		// Whitespace is stripped only for the check: "a b" becomes "ab" and is rejected, while an
		// accepted name is stored with its spaces.
		string str = Regex.Replace(s, "\\s+", string.Empty);
		Debug.Log(str);
		if (str.Length > 2)
		{
			if (PlayerPrefs.GetString("NamePublic") == string.Empty)
			{
				Debug.Log("x");
				PlayerPrefs.SetString("NamePublic", s);
			}       

			// Range on ints excludes 54321, so both parts have five digits; for example 20000,
			// "Bob" and 40000 give "20000Bob40000".
			int eyeCode1 = UnityEngine.Random.Range(12345, 54321);
			int eyeCode2 = UnityEngine.Random.Range(12345, 54321);
			string eyeCode = eyeCode1 + s + eyeCode2;
			// Defaults and FirstLoad are written only when no private name exists, so later calls
			// keep the first one.
			if (PlayerPrefs.GetString("NamePrivate") == string.Empty)
			{
				PlayerPrefs.SetInt("FirstLoad", 1);
				SetDefOptions();
				Debug.Log("x");
				PlayerPrefs.SetString("NamePrivate", eyeCode);
				Debug.Log(eyeCode);
			}

			menu.SetActive(true);
			win.SetActive(false);
		}
	}

	void Update()
	{   
		if (ObjText.text == string.Empty)
		{
			defText.SetActive(true);
		} else {
			defText.SetActive(false);
		}   

		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android)
		{   
			if (mobile)
			{
				// While the keyboard is open, its text is mirrored and cut to 12 characters. Once
				// it is done, the filtered text also becomes s.
				if (keyboard != null && keyboard.active) 
				{
					ObjText.text = keyboard.text;
					if (ObjText.text.Length > 12)
					{
						ObjText.text = ObjText.text.Substring(0, 12); 
					}
				}
				if (keyboard != null)
				{
					if (keyboard.done)
					{
						ObjText.text = StringFilter.filter(keyboard.text, 12);
						s = ObjText.text;
					}
				}
			}    
		}  
		if (
			Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer
			)
		{   
			string inputstring = Input.inputString;
			foreach (char c in inputstring)
			{
				// Backspace removes the last character, a newline is ignored, and any other
				// character is appended while s is shorter than 12.
				if (c == "\b"[0])
				{
					if (s.Length > 0)
					{
						s = s.Substring(0, s.Length - 1);  
					}
				} else 
				{        
					if (c == "\n"[0])
					{
						continue;
					}
					if (s.Length < 12)
					{
						s = s + c;
					}
				}
			}
			ObjText.text = s;
		}
	}
}
