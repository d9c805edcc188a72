/*
 * Destroys its GameObject 15 s after each enable, and also offers public destroy and deactivate
 * methods.
 */
using UnityEngine;
using System.Collections;

public class DisablorObj : MonoBehaviour {
	
	public void DisableObject () {
		Destroy (gameObject);
	}

	/// <summary>
	/// Deactivating stops the running coroutine, and re-enabling restarts the 15 s countdown.
	/// </summary>
	public void DeActivateObject () {
		gameObject.SetActive (false);
	}

	void OnEnable () {
		StartCoroutine (DisableMe ());
	}

	IEnumerator DisableMe () {
        if (gameObject.name.Equals("MassageAnimation")) {
            yield return new WaitForSeconds(15);
        }else {
            yield return new WaitForSeconds(15);
        }
        DisableObject ();
	}
}
