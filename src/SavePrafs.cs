using UnityEngine;
using UnityEngine.UI;

public class SavePrafs : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	public void SavePrefsStr(string key){
		PlayerPrefs.SetString(key, GetComponent<Text>().text);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
