/*
 * Turns its object -45 degrees around Z whenever more than 1/fps seconds have built up.
 */
using UnityEngine;

public class rotater : MonoBehaviour {

	public float time;

	public float fps;

	void Update () {

		time = time + Time.deltaTime;

		if(time > 1 / fps)
		{
			gameObject.transform.localEulerAngles = new Vector3(0,0,gameObject.transform.localEulerAngles.z - 45);
			time = 0;
		}
	}
}
