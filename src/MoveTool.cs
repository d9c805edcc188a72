/*
 * Lets the player drag an object while a shower effect and its sound run, then snaps the object
 * back on release. Update samples the position every half second. Each drag frame, CheckPos
 * compares that sample with the current position to decide whether the water keeps looping. Sound
 * goes through the shared SoundManager, whose canPlaySound flag gates PlaySound.
 */
using UnityEngine;

public class MoveTool : MonoBehaviour {

	public GameObject ShowerEffect;
	Vector3 LocalPos;
	float timer;
	Vector3 FirstPos;
	bool sprayer;

	// Update is called once per frame
	void Update () {
		// Because FirstPos refreshes only every 0.5 seconds, CheckPos sees motion as a difference
		// from a position up to half a second old.
		timer += Time.deltaTime;
		if (timer >= 0.5f) {
			FirstPos = gameObject.transform.position;
			timer = 0;
		}
	}

	void OnMouseDown()
	{
		if (gameObject.transform.GetComponent<BlinkAnimation> () != null) {
			gameObject.transform.GetComponent<BlinkAnimation> ().StopBlinkAnim ();
		} else if (gameObject.transform.parent.GetComponent<BlinkAnimation> () != null) {
			gameObject.transform.parent.GetComponent<BlinkAnimation> ().StopBlinkAnim ();
		} else if (gameObject.transform.childCount > 0) {
			// The first child's BlinkAnimation is also disabled, so it cannot restart blinking.
			if (gameObject.transform.GetChild (0).GetComponent<BlinkAnimation> () != null) {
				gameObject.transform.GetChild (0).GetComponent<BlinkAnimation> ().StopBlinkAnim ();
				gameObject.transform.GetChild (0).GetComponent<BlinkAnimation> ().enabled = false;
			}
		}

		if (gameObject.name.Equals("Handle")) {
			sprayer = false;
			SoundManager.instance.canPlaySound = true;
			ShowerEffect.SetActive (true);
		} else if (gameObject.name.Equals("HandleSpray")) {
			SoundManager.instance.canPlaySound = true;
			sprayer = true;
			ShowerEffect.SetActive (true);
		}
		// This is the press position that OnMouseUp restores.
		LocalPos = gameObject.transform.position;
	}

	void OnMouseDrag()
	{
		Vector3 MousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Each frame moves 80% of the way toward the mouse and pins z to 0. For example, x at 0
		// with the mouse at 10 becomes 8, then 9.6.
		gameObject.transform.position = new Vector3 (Mathf.Lerp (gameObject.transform.position.x, MousePos.x, 0.8f), Mathf.Lerp (gameObject.transform.position.y, MousePos.y, 0.8f), 0);

		CheckPos (FirstPos, gameObject.transform.position);
			}

	void OnMouseUp()
	{
		if (gameObject.name.Equals("Handle")) {
			ShowerEffect.SetActive (false);
		} else if (gameObject.name.Equals("HandleSpray")) {
			ShowerEffect.SetActive (false);
		}

		gameObject.transform.position = LocalPos;
		// Re-arming canPlaySound lets the next PlaySound call start a loop again.
		SoundManager.instance.canPlaySound = true;
		SoundManager.instance.StopSound ();
	}

    public void PlaySound(int i)
    {
        // The first call plays the loop and clears the flag, so repeated calls don't restart the
        // clip until the flag is set true again.
        if (SoundManager.instance.canPlaySound)
        {
            SoundManager.instance.PlayLoopSound(i);
            SoundManager.instance.canPlaySound = false;
        }
    }

	void CheckPos(Vector3 firstPos,Vector3 secondPos)
	{
		if (sprayer) {
			
		} else {
			// If the object moved since the last sample, the sound unpauses and particles loop.
			// Otherwise the sound pauses and looping stops, so emission winds down.
			if (firstPos != secondPos) {
				if (ShowerEffect != null) {
					SoundManager.instance.UnPauseSound ();
					ParticleSystem.MainModule Target = ShowerEffect.GetComponent<ParticleSystem> ().main;
					Target.loop = true;
					ShowerEffect.GetComponent<ParticleSystem> ().Play ();
				}
			}
			else {
				if (ShowerEffect != null) {
					SoundManager.instance.PauseSound ();
					ParticleSystem.MainModule Target = ShowerEffect.GetComponent<ParticleSystem> ().main;
					Target.loop = false;
				}
			}
		}
	}
		
}
