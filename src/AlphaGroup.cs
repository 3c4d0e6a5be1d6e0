/*
 * Fades the object's CanvasGroup alpha toward colorTo over time seconds, then sets it to colorTo
 * and removes itself. Start adds a CanvasGroup if none exists and picks the direction. Update then
 * steps alpha by deltaTime/speed each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaGroup : MonoBehaviour {

	public float colorTo;
	
	public float time;

	public float speed;
	private bool proc;
	
	// Use this for initialization
	void Start () {

		if(gameObject.GetComponent<CanvasGroup>() == null)
		{
			gameObject.AddComponent<CanvasGroup>();
		}
		
		if(gameObject.GetComponent<CanvasGroup>().alpha > colorTo){
			proc = true;
		}else{
			proc = false;
		}
		
		// speed is seconds per unit of alpha. For example, alpha 0, colorTo 1 and time 0.5 give
		// speed 0.5, so each frame adds deltaTime/0.5 and the fade lasts 0.5 s.
		speed = time / Mathf.Abs (gameObject.GetComponent<CanvasGroup>().alpha - colorTo);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!proc) {	
			if(gameObject.GetComponent<CanvasGroup>().alpha <= colorTo){
				gameObject.GetComponent<CanvasGroup>().alpha = gameObject.GetComponent<CanvasGroup>().alpha + Time.deltaTime / speed;	
			}else{
				gameObject.GetComponent<CanvasGroup>().alpha = colorTo;
				
				Destroy(gameObject.GetComponent<AlphaGroup>());
			}
		} else {
			
			if(gameObject.GetComponent<CanvasGroup>().alpha >= colorTo){
				gameObject.GetComponent<CanvasGroup>().alpha = gameObject.GetComponent<CanvasGroup>().alpha - Time.deltaTime / speed;	
			}else{
				gameObject.GetComponent<CanvasGroup>().alpha = colorTo;
				
				Destroy(gameObject.GetComponent<AlphaGroup>());
			}
			
		}
	}
}
