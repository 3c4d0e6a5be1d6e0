/*
 * Runs a shop screen where points saved in PlayerPrefs buy item stock. Each item has a base cost
 * and a saved multiplier key (item name plus X), and the charged and displayed price is base cost
 * times that multiplier. Every purchase raises that multiplier by one. Start seeds the multipliers
 * and fills the price labels. BuyItem, called with an item name, checks the stock cap and the
 * balance, updates the saved values and the label, then refreshes every active LoadPrafs object
 * and the points label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSystem : MonoBehaviour
{
    /// <summary>
    /// Clip 0 plays on every BuyItem call, and clip 4 only after a successful purchase.
    /// </summary>
    public AudioSourceController AudioUI;
    public GameObject  haveMonets;
    /// <summary>
    /// Price labels, in the same order as sharsX and costs. Start reads sharsX and costs at each
    /// index of this array, so it must hold no more than seven entries.
    /// </summary>
    public GameObject[] cost;   
    string[] sharsX = { "bombX", "colorX", "freezX", "whiteX", "blackX", "bomb2X", "r_bombX" };
    /// <summary>
    /// Base prices. For example, bomb costs 1000 at multiplier 1, then 2000, 3000 and so on after
    /// each purchase.
    /// </summary>
    int[] costs = { 1000, 1500, 4500, 10000, 30000, 6000, 100 };
     
	void Start () 
    {
        // The balance is read from the point key and shown through Cipher.Cip.
        haveMonets.GetComponent<Text>().text = Cipher.Cip(PlayerPrefs.GetInt("point")).ToString();  
        for(int i = 0; i < cost.Length; i ++)
        {
            // GetInt returns 0 for a missing key, so on a first run 1 is stored here; without this
            // the first price would be zero.
            if(PlayerPrefs.GetInt(sharsX[i]) == 0)
            {
                PlayerPrefs.SetInt(sharsX[i], 1);
            }
            cost[i].GetComponent<Text>().text = Cipher.Cip(costs[i] * PlayerPrefs.GetInt(sharsX[i])).ToString();
        }            
	}
	
    /// <summary>
    /// Takes bomb, color, freez, white, black, bomb2 or bomb_radius. Any other string changes no
    /// saved value but still plays clip 0 and refreshes the displays below.
    /// </summary>
    public void BuyItem(string item)
    {
        AudioUI.PlayAudio(0);
        switch(item)
        {
            case "bomb":     
                // Stock is checked before adding, so the count can pass 50: 45 becomes 50 and is
                // then refused, while 49 becomes 54.
                if(PlayerPrefs.GetInt("bomb") < 50)
                {
                     // The price is costs[0] times bombX; with bombX at 3 a purchase needs at
                     // least 3000 points.
                     if(PlayerPrefs.GetInt("point") >= costs[0] * PlayerPrefs.GetInt("bombX"))
                     {
                        PlayerPrefs.SetInt("bomb", PlayerPrefs.GetInt("bomb") + 5);
                        // The charge uses the old multiplier, so it must come before bombX is
                        // incremented on the next line.
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[0] * PlayerPrefs.GetInt("bombX")); 
                        PlayerPrefs.SetInt("bombX", PlayerPrefs.GetInt("bombX") + 1);
                        // The label now shows the next price, for example 4000 after bombX went
                        // from 3 to 4.
                        cost[0].GetComponent<Text>().text = Cipher.Cip(costs[0] * PlayerPrefs.GetInt("bombX")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                         myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                                 
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                 
            break;  
            
            // This case and the next four follow the bomb case, each with its own key, multiplier
            // and cost index 1 to 5.
            case "color":              
                if(PlayerPrefs.GetInt("color") < 50)
                {
                     if(PlayerPrefs.GetInt("point") >= costs[1] * PlayerPrefs.GetInt("colorX"))
                     {
                        PlayerPrefs.SetInt("color", PlayerPrefs.GetInt("color") + 5);
                        // Example: with colorX at 2 this charges 3000 points, then colorX becomes
                        // 3 and the label shows 4500.
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[1] * PlayerPrefs.GetInt("colorX"));
                        PlayerPrefs.SetInt("colorX", PlayerPrefs.GetInt("colorX") + 1);
                        cost[1].GetComponent<Text>().text = Cipher.Cip(costs[1] * PlayerPrefs.GetInt("colorX")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                        myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                   
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                   
            break; 

            case "freez":              
                if(PlayerPrefs.GetInt("freez") < 50)
                {
                     if(PlayerPrefs.GetInt("point") >= costs[2] * PlayerPrefs.GetInt("freezX"))
                     {
                        PlayerPrefs.SetInt("freez", PlayerPrefs.GetInt("freez") + 5);
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[2] * PlayerPrefs.GetInt("freezX"));
                        PlayerPrefs.SetInt("freezX", PlayerPrefs.GetInt("freezX") + 1);
                        cost[2].GetComponent<Text>().text = Cipher.Cip(costs[2] * PlayerPrefs.GetInt("freezX")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                         myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                 
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                   
            break; 

            case "white":              
                if(PlayerPrefs.GetInt("white") < 50)
                {
                     if(PlayerPrefs.GetInt("point") >= costs[3] * PlayerPrefs.GetInt("whiteX")) 
                     {
                        PlayerPrefs.SetInt("white", PlayerPrefs.GetInt("white") + 5);
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[3] * PlayerPrefs.GetInt("whiteX"));
                        PlayerPrefs.SetInt("whiteX", PlayerPrefs.GetInt("whiteX") + 1);
                        cost[3].GetComponent<Text>().text = Cipher.Cip(costs[3] * PlayerPrefs.GetInt("whiteX")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                        myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                 
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                   
            break;  

            case "black":              
                if(PlayerPrefs.GetInt("black") < 50)
                {
                     if(PlayerPrefs.GetInt("point") >= costs[4] * PlayerPrefs.GetInt("blackX"))
                     {
                        PlayerPrefs.SetInt("black", PlayerPrefs.GetInt("black") + 5);
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[4] * PlayerPrefs.GetInt("blackX"));
                        PlayerPrefs.SetInt("blackX", PlayerPrefs.GetInt("blackX") + 1);
                        cost[4].GetComponent<Text>().text = Cipher.Cip(costs[4] * PlayerPrefs.GetInt("blackX")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                        myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                  
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                   
            break;  

             case "bomb2":              
                if(PlayerPrefs.GetInt("bomb2") < 50)
                {
                     if(PlayerPrefs.GetInt("point") >= costs[5] * PlayerPrefs.GetInt("bomb2X"))
                     {
                        PlayerPrefs.SetInt("bomb2", PlayerPrefs.GetInt("bomb2") + 5);
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[5] * PlayerPrefs.GetInt("bomb2X"));
                        PlayerPrefs.SetInt("bomb2X", PlayerPrefs.GetInt("bomb2X") + 1);
                        cost[5].GetComponent<Text>().text = Cipher.Cip(costs[5] * PlayerPrefs.GetInt("bomb2X")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                        myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                 
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                   
            break;  


        // The item name differs from its keys: it buys r_bomb, a float that reads 0 when unset and
        // rises by 0.01 per purchase while below 1.
        case "bomb_radius":              
                if(PlayerPrefs.GetFloat("r_bomb") < 1)
                {
                     // The price grows by 100 per purchase: 100 times r_bombX gives 100, 200, 300
                     // for the first three.
                     if(PlayerPrefs.GetInt("point") >= costs[6] * PlayerPrefs.GetInt("r_bombX"))
                     {
                        // Logs the radius before the increase.
                        Debug.Log("r_bomb" + PlayerPrefs.GetFloat("r_bomb")); 
                        // About a hundred purchases from an unset value bring it to 1, after which
                        // the check above refuses further buying.
                        PlayerPrefs.SetFloat("r_bomb", PlayerPrefs.GetFloat("r_bomb") + 0.01f);
                        PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") - costs[6] * PlayerPrefs.GetInt("r_bombX"));
                        PlayerPrefs.SetInt("r_bombX", PlayerPrefs.GetInt("r_bombX") + 1);
                        cost[6].GetComponent<Text>().text = Cipher.Cip(costs[6] * PlayerPrefs.GetInt("r_bombX")).ToString();  
                        AudioUI.PlayAudio(4);  
                     }
                     else
                     {
                        myUtils.Message(Say.ShowSay(14), Say.ShowSay(27), "LessMoney");
                     }                  
                }
                else
                {
                    myUtils.Message(Say.ShowSay(14), Say.ShowSay(43), "def"); 
                }                   
            break;        
        }

        // FindObjectsOfType returns only active objects. Turning each one off and back on makes
        // Unity call OnDisable and OnEnable on its components again after the saved values
        // changed.
        foreach(LoadPrafs N in FindObjectsOfType (typeof(LoadPrafs)))
        {
            N.gameObject.SetActive(false);
            N.gameObject.SetActive(true);
        }
        // Refreshed after every call, including failed ones where the balance did not change.
        haveMonets.GetComponent<Text>().text = Cipher.Cip(PlayerPrefs.GetInt("point")).ToString();         
	}
    
	/// <summary>
	/// Empty; the shop acts only through Start and BuyItem.
	/// </summary>
	void Update () 
	{     
	
	}
	
	
}
