/*
 * Survives scene loads, and golVL loads the scene at build index 1.
 */
using UnityEngine;


public class LevelLoader : MonoBehaviour {

	void  Awake (){
 		DontDestroyOnLoad (gameObject);
	}

	public void golVL(){
		Application.LoadLevel(1);
	}
}
