/*
 * Fades the Image's color alpha toward colorTo over time seconds, keeping RGB, and removes itself
 * once alpha passes colorTo. There is no final set to colorTo, so alpha keeps the last stepped
 * value just beyond colorTo.
 */
using UnityEngine;
using UnityEngine.UI;

public class Colorise : MonoBehaviour {
	
	public float colorTo;

	public float time;

	public float speed;
	private bool proc;
	
	// Use this for initialization
	void Start () {
		
	
		if(gameObject.GetComponent<Image>().color.a > colorTo){
			proc = true;
		}else{
			proc = false;
		}

		// Seconds per unit of alpha, worked out the same way as in AlphaGroup.
		speed = time / Mathf.Abs (gameObject.GetComponent<Image>().color.a - colorTo);
	
	}
	
	// Update is called once per frame
	void Update () {

		if (!proc) {	
			if(gameObject.GetComponent<Image>().color.a <= colorTo){
				Color c = gameObject.GetComponent<Image>().color;
				gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, c.a + Time.deltaTime / speed);	
			}else{
				Destroy(gameObject.GetComponent<Colorise>());
			}
		} else {
			
			if(gameObject.GetComponent<Image>().color.a >= colorTo){
				Color c = gameObject.GetComponent<Image>().color;
				gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, c.a - Time.deltaTime / speed);	
			}else{
				Destroy(gameObject.GetComponent<Colorise>());
			}

		}
	}
}
