using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a text reference only; Start and Update are empty.
/// </summary>
public class ScalerButton : MonoBehaviour {

	public GameObject text;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
