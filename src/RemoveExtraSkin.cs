/*
 * Removes ten extra skin pieces on contact, each revealing its parent's sprite, then fills the
 * progress image to 0.6 and passes control to NextTool.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class RemoveExtraSkin : MonoBehaviour {

	[Space]
	public GameObject NextTool;
	
	[Space]
	public GameObject NextLvlImg;

	int count;

	private void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Equals("ExtraSkin")) {
			SoundManager.instance.PlayOneShotSound (13);
			col.gameObject.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			// Deactivating the piece stops it from entering again, so each piece counts once.
			col.gameObject.SetActive (false);
			count = count + 1;
			if (count >= 10) {
				StartCoroutine (FillIt (0.6f));
			}
		}
	}

	IEnumerator FillIt(float value)
	{
		// At 0.02 per frame the fill takes about 30 frames from empty; hiding the parent ends the
		// coroutine.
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
