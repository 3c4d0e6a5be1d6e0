using UnityEngine;
using UnityEngine.UI;

public class LoadPattern : MonoBehaviour {
	
	private string myname;
	private Sprite[] textures;
	private string[] names;
	private Sprite sprite;
	
	/// <summary>
	/// Shows the saved pattern from Resources textures/pattern. On first run, or when no sprite has
	/// the saved name, it picks a random one and saves its name.
	/// </summary>
	void OnEnable(){
		
		textures = Resources.LoadAll<Sprite>("textures/pattern");
		names = new string[textures.Length];
		for(int i = 0; i<names.Length;i++){
			names [i] = textures [i].name;	
		}	
		
		if(System.Array.IndexOf (names, PlayerPrefs.GetString ("pattern")) != -1)
		{
			sprite = textures [System.Array.IndexOf (names, PlayerPrefs.GetString ("pattern"))];	
			
		}else{
			sprite = textures [Random.RandomRange(0,textures.Length)];	
			PlayerPrefs.SetString ("pattern", sprite.name);
		}
		
		gameObject.GetComponent<Image> ().sprite = sprite;
	}
}
