using UnityEngine;
using UnityEngine.UI;

public class LoadPattern : MonoBehaviour {
	
	private string myname;
	private Sprite[] textures;
	private string[] namess;
	private Sprite sprite;
	
	/// <summary>
	/// Shows the saved pattern from Resources textures/pattern. On first run, or when no sprite has
	/// the saved name, it picks a random one and saves its name.
	/// </summary>
	void OnEnable(){
		
		textures = Resources.LoadAll<Sprite>("textures/pattern");
		namess = new string[textures.Length];
		for(int i = 0; i<namess.Length;i++){
			namess [i] = textures [i].name;	
		}	
		
		if(System.Array.IndexOf (namess, PlayerPrefs.GetString ("pattern")) != -1)
		{
			sprite = textures [System.Array.IndexOf (namess, PlayerPrefs.GetString ("pattern"))];	
			
		}else{
			sprite = textures [Random.RandomRange(0,textures.Length)];	
			PlayerPrefs.SetString ("pattern", sprite.name);
		}
		
		gameObject.GetComponent<Image> ().sprite = sprite;
	}
}
