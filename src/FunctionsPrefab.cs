/*
 * Offers Destroy as a public instance method taking the object to remove.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunctionsPrefab : MonoBehaviour {

	public void RemoveObj(GameObject obj){
		Destroy(obj);
	}
}
