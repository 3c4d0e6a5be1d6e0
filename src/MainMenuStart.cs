/*
 * On start, fills the flag and platform images and the name label from PlayerPrefs, then plays the
 * music.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuStart : MonoBehaviour {

	public AudioSourceController m_Music;
	public GameObject flag;
	public GameObject platform;
	public GameObject name;

	// Use this for initialization
	void Start () {
		SavePrefsFlag ();

		m_Music.PlayAudio ();
		
	}
	
	public void SavePrefsFlag(){
		Sprite obj;
		Sprite[] textures;
		string[] names;
		textures = Resources.LoadAll<Sprite>("textures");
		names = new string[textures.Length];
		for(int i = 0; i<names.Length;i++){
			names [i] = textures [i].name;	
		}	
		string[] sep = {"'"}; 	
		// NamePrivate is split on apostrophes and empty parts are dropped; parts 1 and 2 name
		// sprites. For example, a'flagA'plat1 gives flagA for the flag and plat1 for the platform.
		obj = textures [System.Array.IndexOf (names, PlayerPrefs.GetString ("NamePrivate").Split (sep,System.StringSplitOptions.RemoveEmptyEntries) [1])];
		flag.GetComponent<Image> ().sprite = obj;	
		obj = textures [System.Array.IndexOf (names, PlayerPrefs.GetString ("NamePrivate").Split (sep,System.StringSplitOptions.RemoveEmptyEntries) [2])];
		platform.GetComponent<Image> ().sprite = obj;
		name.GetComponent<Text>().text = "  "+PlayerPrefs.GetString ("NamePublic");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
