/*
 * Runs an oil-and-cream step on the foot. Dropping an item shows its overlay sprites, starts the
 * hands animation and raises Top's fill toward a per-item target. FillIt then fades the overlay
 * that is still showing through DeactivateInArray, which arms the next tool with a blink and its
 * collider. A towel held on the foot fades FootOil, and the PlayerPrefs flag DONE_WITH_TOOL
 * decides when that towel pass starts the third stage. Filling to 0.95 with cream completes the
 * step and raises LEVEL_UNLOCKED to at least 6.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EssentialOilsTrigger : MonoBehaviour {
	public GameObject Next;
	public GameObject Top, Bot;

	public float cleanSpeed;
	[Space]
	public GameObject[] Feet;
	public GameObject Foot, FootOil;
	[Space]
	public GameObject[] FeetOil;
	public GameObject[] FeetOil1;
	public GameObject[] CreamOnFoot;

	[Space]
	public GameObject HandMassageAnim;

	[Space]
	public GameObject  FirstToActivate;
	public GameObject  SecondToActivate;
	public GameObject  ThirdToActivate;

	[Space]
	Vector3 EsentialOilPos;
	float value = 0;

	void Start () {
		// Start and DeactivateInArray clear the flag, so a towel pass always sets it once before
		// the third stage can run on a later physics step.
		PlayerPrefs.SetInt (Const.DONE_WITH_TOOL, 0);
	}

	/// <summary>
	/// Restoring canPlaySound here lets the next towel contact start the looping sound again.
	/// </summary>
	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.name.Equals ("Towel")) {
			SoundManager.instance.StopSound ();
			SoundManager.instance.canPlaySound = true;
		}
	}

	void OnTriggerStay2D(Collider2D col){
		switch (col.gameObject.name) {
		case "Towel":
			// PlaySound starts the loop only while canPlaySound is true and then clears it, so the
			// loop is not restarted on every stay step.
			PlaySound (4);
			// Alpha drops by cleanSpeed on every stay step; with cleanSpeed 0.01 it goes from 1 to
			// 0.1 in about 90 steps.
			FootOil.GetComponent<SpriteRenderer> ().color -= new Color (0f, 0f, 0f, cleanSpeed);
			if (FootOil.GetComponent<SpriteRenderer> ().color.a <= 0.1f) {
				Foot.GetComponent<BoxCollider2D> ().enabled = false;
				// On the first step below 0.1 the flag is still 0, so this branch is skipped and
				// the flag is only set below; a following step with the flag at 1 starts the third
				// stage.
				if (PlayerPrefs.GetInt (Const.DONE_WITH_TOOL, 0) != 0) {
					foreach (GameObject Foot in FeetOil1)
						Foot.SetActive (false);
					StopSound (); 
					StartCoroutine (FillIt (0.75f, ThirdToActivate));
					col.gameObject.SetActive (false);
					foreach (GameObject Foot in Feet)
						Foot.GetComponent<BoxCollider2D> ().enabled = true;
				}
				PlayerPrefs.SetInt (Const.DONE_WITH_TOOL, 1);
			}
			break;
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		switch (col.name) {
		case "Cream":
			col.gameObject.SetActive (false);

			if (SoundManager.instance.canPlaySound) {
				SoundManager.instance.PlayOneShotSound (6);
			}
			ActivateInArray (CreamOnFoot);
			HandMassageAnim.SetActive (true);
			// Cream passes null, so no tool is armed after its fade, and its 0.95 target is what
			// lets FillIt reach the completion branch.
			StartCoroutine (FillIt (0.95f, null));
			break;
		case "EssentialOil":
			col.gameObject.SetActive (false);

			if (SoundManager.instance.canPlaySound) {
				SoundManager.instance.PlayOneShotSound (20);
			}
			ActivateInArray (FeetOil);
			HandMassageAnim.SetActive (true);
			StartCoroutine (FillIt (0.25f, FirstToActivate));
			break;
		case "EssentialOil1":
			col.gameObject.SetActive (false);

			if (SoundManager.instance.canPlaySound) {
				SoundManager.instance.PlayOneShotSound (20);
			}
			ActivateInArray (FeetOil1);
			HandMassageAnim.SetActive (true);
			StartCoroutine (FillIt (0.5f, SecondToActivate));
			break;
		}

	}

	/// <summary>
	/// Adds 0.02 per frame while the fill is at or below the target, so it overshoots slightly;
	/// from 0 toward 0.25 it stops at 0.26.
	/// </summary>
	IEnumerator FillIt(float value, GameObject NextToActivate){
		while (Top.GetComponent<Image> ().fillAmount <= value) {
			yield return new WaitForEndOfFrame ();
			Top.GetComponent<Image> ().fillAmount += 0.02f;
		}
			if(Top.GetComponent<Image> ().fillAmount <= 2f){
			// The third tool is armed straight away; every other case waits 6 seconds so the
			// massage animation can play before the overlays fade.
			if (NextToActivate != null && NextToActivate.name.Equals (ThirdToActivate.name)) {
				NextToActivate.GetComponent<BoxCollider2D> ().enabled = true;
				BlinkAnimation.instance.ActivateNextBlinkAnim (ThirdToActivate);
			} else
				yield return new WaitForSeconds (6f);
		}


		// Only one oil set is faded, and FeetOil is checked first. The cream check below is
		// separate, so cream can fade as well.
		if (FeetOil [0].activeInHierarchy) {
			StartCoroutine (DeactivateInArray (FeetOil, NextToActivate));
		} 
		else if (FeetOil1[0].activeInHierarchy) {
			StartCoroutine (DeactivateInArray (FeetOil1, NextToActivate));
		}
		if(CreamOnFoot[0].activeInHierarchy){
			StartCoroutine (DeactivateInArray (CreamOnFoot, NextToActivate));	
		
			// Snaps the bar to full, and after 2.5 seconds hides it, enables Next and raises
			// LEVEL_UNLOCKED to at least 6.
			if(Top.GetComponent<Image> ().fillAmount >= 0.95f){
				Top.GetComponent<Image> ().fillAmount = 1f;
				yield return new WaitForSeconds (2.5f);
				Top.SetActive (false);
				Bot.SetActive (false);
				if (Next.GetComponent<Button> ()!= null) {
					Next.GetComponent<Button> ().interactable = true;
				}				
				yield return new WaitForEndOfFrame ();
				if(PlayerPrefs.GetInt(Const.LEVEL_UNLOCKED) < 6){
					PlayerPrefs.SetInt (Const.LEVEL_UNLOCKED, 6);
				}
				// This stops every coroutine on this behaviour, including the cream fade started
				// above if it is still running.
				StopAllCoroutines ();
			}		
		}
	}

	/// <summary>
	/// Only elements 0 and 1 are touched, so each array needs at least two entries and element 0's
	/// alpha drives the loop.
	/// </summary>
	IEnumerator DeactivateInArray(GameObject[] myArray,GameObject NextToActivate){
		if (NextToActivate != null && NextToActivate.name.Equals(SecondToActivate.name)) {
			// For the second tool the overlays only dim and stay active; from alpha 1 the loop
			// ends near 0.59 after about 41 frames.
			while (myArray [0].GetComponent<SpriteRenderer> ().color.a >= 0.6f) {
				yield return new WaitForEndOfFrame ();
				myArray [0].GetComponent<SpriteRenderer> ().color -= new Color (0, 0, 0, 0.01f);
				myArray [1].GetComponent<SpriteRenderer> ().color -= new Color (0, 0, 0, 0.01f);
				if(myArray [0].GetComponent<SpriteRenderer> ().color.a <= 0.5f){
					myArray [0].GetComponent<SpriteRenderer> ().color = new Color(myArray [0].GetComponent<SpriteRenderer> ().color.r,myArray [0].GetComponent<SpriteRenderer> ().color.g,myArray [0].GetComponent<SpriteRenderer> ().color.b,0.5f);
					myArray [1].GetComponent<SpriteRenderer> ().color = new Color(myArray [1].GetComponent<SpriteRenderer> ().color.r, myArray [1].GetComponent<SpriteRenderer> ().color.g, myArray [1].GetComponent<SpriteRenderer> ().color.b,0.5f);
				}			
			}
		} else {
			while (myArray [0].GetComponent<SpriteRenderer> ().color.a >= 0.1f) {
				yield return new WaitForEndOfFrame ();
				myArray [0].GetComponent<SpriteRenderer> ().color -= new Color (0, 0, 0, 0.01f);
				myArray [1].GetComponent<SpriteRenderer> ().color -= new Color (0, 0, 0, 0.01f);
				if(myArray [0].GetComponent<SpriteRenderer> ().color.a <= 0.1f){
					myArray[0].SetActive(false);
					myArray[1].SetActive(false);
				}
			}
		}

		// After a 2.5 second pause the next tool gets its blink and collider, and once the fill
		// reaches 0.7 the feet colliders are enabled.
		yield return new WaitForSeconds (2.5f);
		if (NextToActivate != null) {
			BlinkAnimation.instance.ActivateNextBlinkAnim (NextToActivate);
			NextToActivate.GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (Top.GetComponent<Image> ().fillAmount >= 0.7f) {
			foreach (GameObject Foot in Feet)
				Foot.GetComponent<BoxCollider2D> ().enabled = true;
		}
		PlayerPrefs.SetInt (Const.DONE_WITH_TOOL, 0);
	}

	public void ActivateInArray(GameObject[] myArray){
		foreach (GameObject GO in myArray) {
			GO.SetActive (true);
		}
	}

	public void PlaySound(int i){
		if (SoundManager.instance.canPlaySound) {
			SoundManager.instance.PlayLoopSound (i);
			SoundManager.instance.canPlaySound = false;
		}
	}
	/// <summary>
	/// canPlaySound is restored before stopping, so the next PlaySound call can start a new loop.
	/// </summary>
	public void StopSound(){
		SoundManager.instance.canPlaySound = true;
		SoundManager.instance.StopSound ();
	}
}
