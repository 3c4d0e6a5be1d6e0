/*
 * Shows and updates a like counter. Start fetches the current count as text and shows it followed
 * by "+". A click opens a rating dialog if this device has already liked, and a like dialog
 * otherwise. GoLike posts a form; on success it shows the returned count and stores MyLike as 1,
 * so the next click gets the rating dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;				// Подключаем xml для использования
using System.Collections.Generic;
using System.Xml.Serialization;	// Подключаем xml для использования
using System.Xml.Linq;			// Подключаем xml для использования
using System.IO;				// Подключаем xml для использования
using UnityEngine.EventSystems;

public class LoaderTextServer : MonoBehaviour , IPointerClickHandler
{
	public string LoadedText;
	private TextAsset Files;
	private XmlDocument xmldoc;
	private XmlNodeList nodeList;
	private XmlNodeList nodeListTwo;
	private XmlNode root;
	private int CountButt;

	public GameObject text;

    public void OnPointerClick(PointerEventData eventData)
    {
		// MyLike of 1 leads to the rating question, and 0, also the default when unset, leads to
		// the like question. Other values open no dialog.
		if (PlayerPrefs.GetInt("MyLike")==1)
		{
		myUtils.MessageQuestion(Say.ShowSay(31),Say.ShowSay(32),"rated","def",Say.ShowSay(33),Say.ShowSay(17));
		}

		if (PlayerPrefs.GetInt("MyLike")==0)
		{
		myUtils.MessageQuestion(Say.ShowSay(14),Say.ShowSay(34),"like","def");
		}
    }



	// Use this for initialization
	void Start () {
		StartCoroutine(downloadXML("http://gamestudio.example/upload/spheres/Counter.txt"));
	}

	public void GoLike ()
	{
		Debug.Log("LLLLLLLIked");
		StartCoroutine(WaitForRequest());
	}

	IEnumerator WaitForRequest()
	{
		var url = "http://gamestudio.example/upload/spheres/Counter.php";
		
		var form = new WWWForm();
		form.AddField("var1", "99");
		
		// Yielding a non-instruction object only waits one frame.
		yield return form;
		
		WWW www = new WWW(url, form);
		// The request has only just started at this point; the overload waits for it and checks
		// the final error.
		if (www.error == null) {
			StartCoroutine (WaitForRequest (www));
		} else {
			myUtils.Message(Say.ShowSay(14),Say.ShowSay(30));
		}
	}

	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error == null) {
			Debug.Log ("WWW Ok!: " + www.data);

			// Shows the server's reply followed by "+", the same format as the count shown at
			// start.
			text.GetComponent<Text>().text= www.data+"+";
PlayerPrefs.SetInt("MyLike",1);

		} else {
			text.GetComponent<Text>().text= ".";
			myUtils.Message(Say.ShowSay(14),Say.ShowSay(30));
		}
	}

	private IEnumerator downloadXML(string url)
	{
		var www = new WWW(url);
		yield return www;
		
		if(www.error == null)
		{
			text.GetComponent<Text>().text= www.text+"+";
		}
		
	}

}
