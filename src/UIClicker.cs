using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIClicker : MonoBehaviour, IPointerClickHandler
{
	/// <summary>
	/// Logs "x" on each click; clicks arrive only with an EventSystem in the scene.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("x");
	}
	
	
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
