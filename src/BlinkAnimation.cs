/*
 * Pulses a transform's x and y scale between 75% and 125% of the scale captured when the pulse
 * started. The pulse starts on enable, and outside code can restart or stop it.
 */
using UnityEngine;
using System.Collections;

public class BlinkAnimation : MonoBehaviour {

	bool changeSide;
	Vector3 myScale;

	public static BlinkAnimation instance;

	void Start () {
		instance = this;
	}

	void OnEnable () {
		myScale = transform.localScale;
		StartCoroutine (BlinkAnim ());
	}

	/// <summary>
	/// Enabling the component runs its OnEnable, which starts the pulse; only the object itself and
	/// its first child are checked.
	/// </summary>
	public void ActivateNextBlinkAnim (GameObject ActivateNext) {

		if (ActivateNext.GetComponent<BlinkAnimation> () != null) {
			ActivateNext.GetComponent<BlinkAnimation> ().enabled = true;
		} else if (ActivateNext.transform.childCount > 0 && ActivateNext.transform.GetChild (0).GetComponent<BlinkAnimation> () != null) {
			ActivateNext.transform.GetChild (0).GetComponent<BlinkAnimation> ().enabled = true;
		}

	}

	public void StartBlinkAnim () {
		myScale = transform.localScale;
		StopAllCoroutines ();
		StartCoroutine (BlinkAnim ());
	}

	/// <summary>
	/// Restores the captured scale, so stopping mid-pulse leaves no leftover growth.
	/// </summary>
	public void StopBlinkAnim () {
		StopAllCoroutines ();
		transform.localScale = myScale;
	}

	/// <summary>
	/// Each run changes scale by 0.007 per frame until it crosses a bound, then flips changeSide
	/// and starts a new run. With scale 1, it takes about 36 frames up to 1.25, then about 72 down
	/// to 0.75.
	/// </summary>
	IEnumerator BlinkAnim () {
		if (!changeSide) {
			while (transform.localScale.x < myScale.x + ((myScale.x) * 0.25f)) {
				yield return new WaitForEndOfFrame ();
				transform.localScale += new Vector3 (0.007f, 0.007f, 0);

				if (transform.localScale.x >= myScale.x + ((myScale.x) * 0.25f)) {
					changeSide = true;
					StartCoroutine (BlinkAnim ());
					break;
				}
			}
		} else {
			while (transform.localScale.x > myScale.x - ((myScale.x) * 0.25f)) {
				yield return new WaitForEndOfFrame ();
				transform.localScale -= new Vector3 (0.007f, 0.007f, 0);

				if (transform.localScale.x <= myScale.x - ((myScale.x) * 0.25f)) {
					changeSide = false;
					StartCoroutine (BlinkAnim ());
					break;
				}
			}
		}
	}
}
