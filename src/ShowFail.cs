/*
 * Show writes Say.ShowSay(0) when GameLogic.BestScore is set, or Say.ShowSay(3) otherwise,
 * followed by the ciphered Scores value, into the failScore text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFail : MonoBehaviour
{

	void Start () 
    {     	
	}
	
	public void Show()
    {       
	    if(GameLogic.BestScore)
        {
             GameObject.Find("failScore").GetComponent<Text>().text = Say.ShowSay(0) + Cipher.Cip(PlayerPrefs.GetInt("Scores"));
        }
        else
        {
             GameObject.Find("failScore").GetComponent<Text>().text = Say.ShowSay(3) + Cipher.Cip(PlayerPrefs.GetInt("Scores"));
        }   
		
	}
    
	void Update () 
	{
	
	}
}
