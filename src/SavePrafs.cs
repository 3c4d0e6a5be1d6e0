using UnityEngine;
using UnityEngine.UI;

public class SavePrafs : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	public void SavePrefsStr(string key){
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
