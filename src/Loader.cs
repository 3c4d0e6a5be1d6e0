/*
 * Builds promotion buttons from an XML file fetched over HTTP. The first enable with no promotions
 * loaded waits 1 s, downloads the text and parses it in LoadFile. For each promo, LoadFile clones
 * the template button, records its image URL and link, and attaches a ButtnShow that downloads the
 * image and opens the link on click.
 */
using UnityEngine;
using System.Collections;
using System.Xml;				// Подключаем xml для использования
using System.Collections.Generic;
using System.Xml.Serialization;	// Подключаем xml для использования
using System.Xml.Linq;			// Подключаем xml для использования
using System.IO;				// Подключаем xml для использования
using UnityEngine.UI;

public class Loader : MonoBehaviour
{
	public GameObject firstButt;
	public int CountButt;
	/// <summary>
	/// Parallel lists, where entry x of ImageUrl and entry x of url belong to promo x.
	/// </summary>
	public List <string> ImageUrl,url;
	public List <GameObject> Buttons;
	public string LoadedText;

	private TextAsset Files;
	private XmlDocument xmldoc;
	private XmlNodeList nodeList;
	private XmlNodeList nodeListTwo;
	private XmlNode root;

	/// <summary>
	/// An enable before the promotions have loaded schedules a load 1 s later.
	/// </summary>
	void OnEnable()
	{
		if (ImageUrl.Count == 0)
			StartCoroutine(Load());
	}

	private IEnumerator Load ()
	{
		yield return new WaitForSeconds(1f);
		StartCoroutine(downloadXML("http://gamestudio.example/upload/spheres/Promotion.xml"));
	}

	private IEnumerator downloadXML(string url)
	{
		var www = new WWW(url);
		yield return www;

        // A failed download changes nothing, so ImageUrl stays empty and the next enable tries
        // again.
        if(www.error == null)
		{
			LoadedText= www.text;
		LoadFile();
		}
	}

	void OnMessageClose()
	{

	}

	public void LoadFile()
	{
		Files = Resources.Load("Language/"+"Promotion", typeof(TextAsset)) as TextAsset;
		xmldoc = new XmlDocument();
		// With no resolver, DTDs and external entities referenced by the XML are not fetched while
		// it loads.
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml(LoadedText);
		root = xmldoc.DocumentElement;
		// Expects a PromoCount element with id 0 whose first child holds the count, and promo
		// elements with ids 0 to count−1 whose first child is the image URL and second child the
		// link. For example, a count of 2 reads promo 0 and promo 1.
		string xmlPathPattern = "descendant::PromoCount[@id='0']";
		
		nodeList = root.SelectNodes(xmlPathPattern);
		nodeList = nodeList[0].ChildNodes;
		CountButt=System.Convert.ToInt32(nodeList[0].InnerText);
		Debug.Log(nodeList[0].InnerText);
		for (int x=0;x<CountButt;x++)
		{
			string xmlPathPatternTwo = "descendant::promo[@id='"+x+"']";
			nodeListTwo = root.SelectNodes(xmlPathPatternTwo);
			nodeListTwo = nodeListTwo[0].ChildNodes;
			Debug.Log("added "+nodeListTwo[0].InnerText);
			Debug.Log("added "+nodeListTwo[1].InnerText);

			//крепим кнопки
			GameObject rest = Instantiate(firstButt) as GameObject;
			rest.transform.parent = firstButt.transform.parent;
			// Scale is reset to 1 after reparenting, so each clone matches the template's size
			// under the shared parent.
			rest.transform.localScale= new Vector3(1,1,1);
			rest.SetActive(true);

			//добавляем ссылки
			ImageUrl.Add(nodeListTwo[0].InnerText);
			url.Add(nodeListTwo[1].InnerText);


			// Starts the image download by name on the new ButtnShow; the link and working flag
			// are set right after it.
			rest.AddComponent<ButtnShow>().SendMessage("downloadImg",ImageUrl[x]);
			rest.GetComponent<ButtnShow>().working=true;
			rest.GetComponent<ButtnShow>().url=url[x];
		}
	}

	/// <summary>
	/// Same download-and-apply steps as ButtnShow.downloadImg, but the result goes to the loader's
	/// own object.
	/// </summary>
	private IEnumerator downloadImg(string url)
	{
		var texture = new Texture2D(192, 192, TextureFormat.ARGB32, false, false);
		var www = new WWW(url);
		yield return www;
		www.LoadImageIntoTexture(texture);
		www.Dispose();
		texture.Apply();
		var image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		if (this.gameObject.GetComponent<Image>()!=null)
		{
			this.gameObject.GetComponent<Image>().sprite = image;
		}
		//3d шара
		if (this.gameObject.GetComponent<Image>()==null)
		{
			this.gameObject.renderer.material.mainTexture = texture;
		}
		
		myUtils.Colorises(this.gameObject,1,3);
	}

	void Update()
	{
	}
}
