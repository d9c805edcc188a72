/*
 * Stops the object's particle system 5 s after start, then destroys the object 5 s later.
 */
using UnityEngine;
using System.Collections;

public class Destroyer : MonoBehaviour {

	void Start () {
		StartCoroutine (DestroyIt ());
	}

	IEnumerator DestroyIt () {
		yield return new WaitForSeconds (5);
		gameObject.GetComponent<ParticleSystem> ().Stop ();

		yield return new WaitForSeconds (5);
		Destroy (gameObject);
	}

}
