/*
 * Fades ExtraSkin1 pieces while the cleaner rests on them, destroys each once faint enough, and
 * after ten fills the progress image to 0.5 and enables NextTool.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class SlideCleaner : MonoBehaviour {


	public float cleanSpeed;

	[Space]
	public GameObject NextTool;

	[Space]
	public GameObject NextLvlImg;

	int count;

	private void OnTriggerStay2D(Collider2D col) {

		if (col.gameObject.name.Equals("ExtraSkin1")) {

			// The shared canPlaySound flag makes the sound start once per piece instead of on
			// every physics step; it is set back when the piece is destroyed.
			if (SoundManager.instance.canPlaySound == true) {
				SoundManager.instance.PlayOneShotSound (14);
				SoundManager.instance.canPlaySound = false;
			}

			// Each stay step takes cleanSpeed from alpha, so the piece fades down to the 0.3
			// threshold.
			col.gameObject.GetComponent<SpriteRenderer> ().color = col.gameObject.GetComponent<SpriteRenderer> ().color - new Color (0, 0, 0, cleanSpeed);


			// With cleanSpeed 0.04 an opaque piece reaches 0.28 after 18 steps.
			if (col.gameObject.GetComponent<SpriteRenderer> ().color.a <= 0.3f) {
				SoundManager.instance.canPlaySound = true;
				Destroy (col.gameObject);
				count = count + 1;
				if (count >= 10) {
					StartCoroutine (FillIt (0.5f));
				}	
			}
		} 
	}

	IEnumerator FillIt(float value)
	{
		// From empty, 0.02 per frame passes 0.5 in about 25 frames.
		while (NextLvlImg.GetComponent<Image>().fillAmount <= value) {
			yield return new WaitForEndOfFrame ();
			NextLvlImg.GetComponent<Image> ().fillAmount = NextLvlImg.GetComponent<Image> ().fillAmount + 0.02f;

			if (NextLvlImg.GetComponent<Image> ().fillAmount >= value) {
				
				BlinkAnimation.instance.ActivateNextBlinkAnim (NextTool);
				NextTool.GetComponent<BoxCollider2D> ().enabled = true;
				this.gameObject.transform.parent.gameObject.SetActive (false);
			}
		}
	}
}
