/*
 * Lets the player drag an oil bottle. A press stops any blink on the bottle, its parent or its
 * first child, switches to the in-use sprite and records the start point. Dragging eases the
 * bottle toward the pointer and pauses or resumes the sound source depending on movement.
 * Releasing restores the idle sprite, snaps the bottle back and stops the sound.
 */
using UnityEngine;

public class MoveToolEssentialOils : MonoBehaviour {

	public Sprite[] EssentialOil;
	[Space]
	public Sprite[] EssentialOil1;
	[Space]
	public GameObject essentialOil;
	public GameObject essentialOil1;


	[Space]
	public GameObject OnlyEssentialOilBottle;

	Vector3 LocalPos;

	float timer;
	Vector3 FirstPos;
	bool sprayer;
	void Update(){
		// FirstPos is sampled every half second, so CheckPos counts as movement any change from
		// the position at the last sample.
		timer += Time.deltaTime;
		if (timer >= 0.5f) {			
			FirstPos = transform.position;
			timer = 0;
		}			
	}

	void OnMouseDown(){
		if (transform.GetComponent<BlinkAnimation> () != null) {
			transform.GetComponent<BlinkAnimation> ().StopBlinkAnim ();
		} else if (transform.parent.GetComponent<BlinkAnimation> () != null) {
			transform.parent.GetComponent<BlinkAnimation> ().StopBlinkAnim ();
		} else if (transform.childCount > 0 && transform.GetChild (0).GetComponent<BlinkAnimation> () != null) {
			transform.GetChild (0).GetComponent<BlinkAnimation> ().StopBlinkAnim ();
			transform.GetChild (0).GetComponent<BlinkAnimation> ().enabled = false;
		}

		if (transform.name.Equals ("EssentialOil")) {
			if (OnlyEssentialOilBottle != null) {
				OnlyEssentialOilBottle.GetComponent<SpriteRenderer> ().enabled = false;
				// Sorting order 3 draws the held bottle on top, and OnMouseUp sets it back to 1.
				transform.GetComponent<SpriteRenderer> ().sortingOrder = 3;
			}
			essentialOil.GetComponent<SpriteRenderer> ().sprite = EssentialOil [1];
		} else {
			essentialOil1.GetComponent<SpriteRenderer> ().sprite = EssentialOil1 [1];
		}	

		LocalPos = transform.position;
	}

	void OnMouseDrag()
	{
		Vector3 MousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// A Lerp factor of 0.8 closes 80% of the gap each drag frame, so a 1 unit lag becomes 0.2;
		// z is held at 0.
		transform.position = new Vector3 (Mathf.Lerp (transform.position.x, MousePos.x , 0.8f), Mathf.Lerp (transform.position.y, MousePos.y, 0.8f), 0f);
		CheckPos (FirstPos, transform.position);


	}

	void OnMouseUp(){
		if (name.Equals ("EssentialOil") && essentialOil.activeInHierarchy) {
			if (OnlyEssentialOilBottle != null) {
				OnlyEssentialOilBottle.transform.GetComponent<SpriteRenderer> ().enabled = true;
				transform.GetComponent<SpriteRenderer> ().sortingOrder = 1;
			}	
			essentialOil.GetComponent<SpriteRenderer> ().sprite = EssentialOil [0];
		} else {
			essentialOil1.GetComponent<SpriteRenderer> ().sprite = EssentialOil1 [0];
		}	
		// Snaps back to the position recorded on press, then re-allows sound and stops any loop.
		transform.position = LocalPos;
		SoundManager.instance.canPlaySound = true;
		SoundManager.instance.StopSound ();
	}

	public void PlaySound(int i){
		if (SoundManager.instance.canPlaySound) {
			SoundManager.instance.PlayLoopSound (i);
			SoundManager.instance.canPlaySound = false;
		}
	}

	/// <summary>
	/// Pausing and resuming the SoundManager's AudioSource keeps the loop going only while the
	/// bottle moves.
	/// </summary>
	void CheckPos(Vector3 firstPos, Vector3 secondPos){
		if (firstPos != secondPos) {
			SoundManager.instance.GetComponent<AudioSource>().UnPause ();
		} else {
			SoundManager.instance.GetComponent<AudioSource>().Pause ();
		}
	}
}
