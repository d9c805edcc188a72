/*
 * Runs a massage step on the feet. Each oil or cream dropped on this collider shows overlay
 * sprites and the hands animation. DisableAnimAfter then waits, fades the overlays, fills Top and
 * arms the next tool. minAlphaAmount is set on drop and read by the fade, and sets how far the
 * fade goes. A towel held on FootOil1 fades it, and DONE_WITH_TOOL decides when that pass triggers
 * the follow-up fill. Filling past 0.9 hides the bar, enables Next and raises LEVEL_UNLOCKED to at
 * least 7.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MassageFeet : MonoBehaviour {
	public GameObject FirstToActivate;
	public GameObject SecondToActivate;
	public GameObject ThirdToActivate;
	public GameObject FourthToActivate;
	[Space]
	public GameObject HandsMassage;

	[Space]
	public GameObject FootOil1;
	public GameObject[] FeetOil;
	public GameObject[] FeetOil1;
	public GameObject[] FeetCream;
	public GameObject[] FeetCream1;
	public GameObject[] MyFeet;

	[Space]
	public GameObject Top,Bot;

	[Space]
	public GameObject Next;

	[Space]
	public float cleaningSpeed;
	/// <summary>
	/// Shared between the trigger and the fade coroutine. A drop that happens before a fade ends
	/// changes where that fade stops.
	/// </summary>
	float minAlphaAmount = 0.1f;

	void Start () {
		PlayerPrefs.SetInt (Const.DONE_WITH_TOOL, 0);
	}

	void OnTriggerEnter2D(Collider2D col){
		switch (col.gameObject.name) {
		case "EssentialOil":
			SoundManager.instance.PlayOneShotSound (20);
			ActivateFeet (FeetOil);
			minAlphaAmount = 0.1f;
			// The first oil deactivates its parent object, while the other items deactivate only
			// themselves.
			col.transform.parent.gameObject.SetActive (false);
			// This collider stays off until FillIt finishes, so a second item can't trigger
			// mid-step.
			GetComponent<BoxCollider2D> ().enabled = false;
			StartCoroutine (DisableAnimAfter (HandsMassage, 0.2f, FirstToActivate, FeetOil));
			HandsMassage.SetActive (true);
			break;
		case "EssentialOil1":
			SoundManager.instance.PlayOneShotSound (20);
			// With 0.5 the fade never reaches the 0.15 cutoff, and DeactivateFeet is skipped, so
			// these overlays stay on at about half alpha.
			minAlphaAmount = 0.5f;
			ActivateFeet (FeetOil1);
			col.gameObject.SetActive (false);
			GetComponent<BoxCollider2D> ().enabled = false;
			StartCoroutine (DisableAnimAfter (HandsMassage, 0.4f,SecondToActivate, FeetOil1));
			HandsMassage.SetActive (true);
			break;
		case "Cream":
			SoundManager.instance.PlayOneShotSound(6);
			ActivateFeet (FeetCream);
			minAlphaAmount = 0.1f;
			col.gameObject.SetActive (false);
			GetComponent<BoxCollider2D> ().enabled = false;
			HandsMassage.SetActive (true);
			StartCoroutine (DisableAnimAfter (HandsMassage, 0.8f,FourthToActivate, FeetCream));
			break;
		case "Cream1":
			SoundManager.instance.PlayOneShotSound(6);
			ActivateFeet (FeetCream1);
			minAlphaAmount = 0.1f;
			col.gameObject.SetActive (false);
			GetComponent<BoxCollider2D> ().enabled = false;
			HandsMassage.SetActive (true);
			// The last cream fills to 1 and arms no tool.
			StartCoroutine (DisableAnimAfter (HandsMassage, 1f, null,FeetCream1));
			break;
		}
	}

	void OnTriggerStay2D(Collider2D col){
		if (col.name.Equals ("Towel")) {
			if (SoundManager.instance.canPlaySound) {
				SoundManager.instance.PlayLoopSound (4);
				SoundManager.instance.canPlaySound = false;
			}
			FootOil1.GetComponent<SpriteRenderer> ().color -= new Color(0f,0f,0f, cleaningSpeed);
			if(FootOil1.GetComponent<SpriteRenderer>().color.a <=0.1f){
				FootOil1.SetActive (false);
				gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				SoundManager.instance.StopSound ();
				SoundManager.instance.canPlaySound = true;
				// The first step below 0.1 only sets the flag; a later stay step with the flag at
				// 1 fills to 0.6 and arms the third tool.
				if (PlayerPrefs.GetInt (Const.DONE_WITH_TOOL, 0) != 0) {
					StartCoroutine (FillIt (0.6f, null));
					col.gameObject.SetActive (false);
					minAlphaAmount = 0.1f;
					foreach (GameObject Foot in MyFeet)
						Foot.GetComponent<BoxCollider2D> ().enabled = true;
					ThirdToActivate.GetComponent<BoxCollider2D>().enabled = true;
					BlinkAnimation.instance.ActivateNextBlinkAnim (ThirdToActivate);
				}
				PlayerPrefs.SetInt (Const.DONE_WITH_TOOL, 1);
			}
		}
	}

	/// <summary>
	/// Adds 0.01 before and after each frame wait, so the fill rises 0.02 per frame; from 0.4 to
	/// 0.6 takes 10 frames.
	/// </summary>
	IEnumerator FillIt(float fillAmount, GameObject NextToActivate)
	{
		while (Top.GetComponent<Image> ().fillAmount < fillAmount) {
			Top.GetComponent<Image> ().fillAmount += 0.01f;
			yield return new WaitForEndOfFrame ();
			Top.GetComponent<Image> ().fillAmount += 0.01f;
			// Once past 0.9 this block runs again on every remaining loop pass until the target is
			// reached.
			if(Top.GetComponent<Image>().fillAmount >= 0.9f){
				if(PlayerPrefs.GetInt(Const.LEVEL_UNLOCKED) < 7){
					PlayerPrefs.SetInt (Const.LEVEL_UNLOCKED, 7);
				}
				if (Next.GetComponent<Button> ()!= null) {
					Next.GetComponent<Button> ().interactable = true;
				}
				Top.SetActive (false);
				Bot.SetActive (false);
			}
		}	
		// Re-enables this collider only after filling, so the next item can be dropped.
		GetComponent<BoxCollider2D> ().enabled = true;
	}

	IEnumerator DisableAnimAfter(GameObject GO, float amount, GameObject NextToActivate, GameObject[] ToDisable){
		// The 6 second wait lets the hands animation play before the overlays fade.
		yield return new WaitForSeconds (6);
		// Both overlays are deactivated at 0.15 but keep fading until element 0 drops below
		// minAlphaAmount; from alpha 1 with a limit of 0.1, that takes about 91 frames.
		while (ToDisable[0].GetComponent<SpriteRenderer> ().color.a >= minAlphaAmount) {
			yield return new WaitForEndOfFrame ();
			ToDisable [0].GetComponent<SpriteRenderer> ().color -= new Color (0f, 0f, 0f, 0.01f);
			ToDisable [1].GetComponent<SpriteRenderer> ().color -= new Color (0f, 0f, 0f, 0.01f);
			if(ToDisable[0].GetComponent<SpriteRenderer>().color.a <= 0.15f){
				ToDisable [0].SetActive (false);
				ToDisable [1].SetActive (false);
			}
		}
		yield return new WaitForSeconds (2.5f);
		StartCoroutine (FillIt (amount, NextToActivate));
		HandsMassage.SetActive (false);
		if(minAlphaAmount != 0.5f)
			DeactivateFeet (ToDisable);
		if (NextToActivate != null) {
			BlinkAnimation.instance.ActivateNextBlinkAnim (NextToActivate);
			NextToActivate.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	public void DeactivateFeet(GameObject[] FootArray)
	{
		foreach (GameObject Foot in FootArray) {
			Foot.SetActive (false);
		}
	}

	public void ActivateFeet(GameObject[] FootArray)
	{
		foreach (GameObject Foot in FootArray) {
			Foot.SetActive (true);
		}
	}

}
