/*
 * Turns a promotion button into a link and gives it a downloaded picture. A click opens url in the
 * system browser only while working is true. downloadImg fetches an image, shows it as the UI
 * sprite or as the 3D object's material texture, then tints the object through myUtils.Colorises.
 */
using UnityEngine;
using System.Collections;
using System.Xml;				// Подключаем xml для использования
using System.Collections.Generic;
using System.Xml.Serialization;	// Подключаем xml для использования
using System.Xml.Linq;			// Подключаем xml для использования
using System.IO;				// Подключаем xml для использования
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ButtnShow : MonoBehaviour, IPointerClickHandler
{
	public string url;
	public string Imageurl;
	/// <summary>
	/// Stays false until the creating code has set url, so a click before then does nothing.
	/// </summary>
	public bool working;

	// Use this for initialization
	void Start()
	{
	
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (working)
		{
			Debug.Log("Open url: "+url);
			Application.OpenURL(url);
		}
		
	}

	private IEnumerator downloadImg(string url)
	{
		// The 192x192 size is only a starting size, because LoadImageIntoTexture resizes the
		// texture to the downloaded image, so the sprite rect below uses the real dimensions.
		var texture = new Texture2D(192, 192, TextureFormat.ARGB32, false, false);
		var www = new WWW(url);
		yield return www;
		www.LoadImageIntoTexture(texture);
		www.Dispose();
		texture.Apply();
		var image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		// A UI Image takes the sprite; an object without one is treated as a 3D ball and gets the
		// texture on its material.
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
}
