/*
 * Animation-event methods: one hides a nail by index, one plays sound 5 when sound is on, and one
 * re-enables the scissors.
 */
using UnityEngine;

public class DisableAnimChi : MonoBehaviour {
	public GameObject[] Nails;

	public GameObject Scissors;

	public void DestoryIt (int count) {
		Nails [count].SetActive (false);
	}

	public void PlayCuttSound () {
		if (SoundManager.instance.SoundOnOrOff ()) {
			SoundManager.instance.PlayOneShotSound (5);
		}
	}

	public void ActivateScissors () {

		// The scissors become usable again only while NailCut's count is below 10.
		if (Scissors.GetComponent<NailCut> ().count < 10) {

			Scissors.GetComponent<BoxCollider2D> ().enabled = true;
			Scissors.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);

		}
		 
	}
}
