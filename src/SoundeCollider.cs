/*
 * On each 2D collision, plays its AudioSource at a random pitch from 0.7 to 1.3 when
 * Const.SoundCollision is on.
 */
using UnityEngine;

public class SoundeCollider : MonoBehaviour {

	private AudioSource AU;

	void Start(){
		AU = gameObject.GetComponent<AudioSource>();

	}

	void OnCollisionEnter2D(Collision2D coll) {
		float r = Random.Range(0.7f,1.3f);
		if (Const.SoundCollision) {
			AU.pitch = r;
			AU.Play();
		}
	}
}
