/*
 * Counts scissor cuts on ten nails. Each nail collider n1 to n5 or n11 to n51 that the scissors
 * enter is disabled so it counts once, the scissors hide themselves, the nail animator plays that
 * nail's cut, and count rises when the matching wait ends. At ten cuts FillIt tops up the progress
 * image, then hands over to ActivateNext and turns this object off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class NailCut : MonoBehaviour {


	public GameObject ScissorsAnim;
	/// <summary>
	/// Number of finished cut animations, raised in WaitForAnimToEnd.
	/// </summary>
	public int count;

	[Space]
	public GameObject NailAnimator;

	[Space]
	public GameObject ActivateNext;
	
	[Space]
	public GameObject NextLvlImg;


	void Start () {
		count = 0;
	}
	


	/// <summary>
	/// Each case waits a fixed time picked per nail, so n1 adds to count 3.3 seconds after its cut
	/// and n51 5.9 seconds after.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col) {


		switch (col.name) {



			case "n1":
				col.GetComponent<BoxCollider2D> ().enabled = false;

				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("FirstNailCut");
				StartCoroutine(WaitForAnimToEnd(3.3f));
			break;


			case "n2":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("SecondNailCut");
				StartCoroutine(WaitForAnimToEnd(4.3f));
			break;


			case "n3":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("ThirdNailCut");
				StartCoroutine(WaitForAnimToEnd(4.3f));
			break;


			case "n4":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("FourthNailCut");
				StartCoroutine(WaitForAnimToEnd(3.3f));
			break;


			case "n5":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("FifthNailCut");
				StartCoroutine(WaitForAnimToEnd(4.6f));
			break;



			case "n11":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("First_1NailcCut");
				StartCoroutine(WaitForAnimToEnd(5.2f));
			break;



			case "n21":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("Second_1NailCut");
				StartCoroutine(WaitForAnimToEnd(5.2f));
			break;



			case "n31":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("Third_1NailCut");
				StartCoroutine(WaitForAnimToEnd(5.2f));
			break;



			case "n41":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("Fourth_1NailCut");
				StartCoroutine(WaitForAnimToEnd(4.6f));
			break;



			case "n51":
				col.GetComponent<BoxCollider2D> ().enabled = false;
				DisableScissors();
				NailAnimator.GetComponent<Animator>().SetTrigger("Fifth_1NailCut");
				StartCoroutine(WaitForAnimToEnd(5.9f));
			break;


		}
	}
	  
	/// <summary>
	/// Hides the scissors by disabling their collider, which stops further trigger events, and by
	/// setting the sprite colour to fully transparent black.
	/// </summary>
	public void DisableScissors()
	{
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (0,0,0,0);
	}

	IEnumerator WaitForAnimToEnd(float timer)
	{
		yield return new WaitForSeconds (timer);
		count = count + 1;
		// Ten cases exist, so count reaches 10 once every nail's wait has finished; the waits run
		// side by side, so the order they end in does not matter.
		if (count >= 10) {
			StartCoroutine (FillIt (0.15f));
		}
	}

	IEnumerator FillIt(float value)
	{
		// One 0.02 step per frame: from empty, the fill passes 0.15 on the eighth frame (0.16).
		while (NextLvlImg.GetComponent<Image>().fillAmount <= value) {
			yield return new WaitForEndOfFrame ();
			NextLvlImg.GetComponent<Image> ().fillAmount = NextLvlImg.GetComponent<Image> ().fillAmount + 0.02f;
			if (NextLvlImg.GetComponent<Image> ().fillAmount >= value) {

				BlinkAnimation.instance.ActivateNextBlinkAnim (ActivateNext);
				ActivateNext.GetComponent<BoxCollider2D>().enabled = true;
				// Deactivating this object also stops the coroutine, so the hand-over runs once.
				this.gameObject.SetActive (false);
			}

			if (NextLvlImg.GetComponent<Image> ().fillAmount >= 0.95f)
				{
					NextLvlImg.GetComponent<Image> ().fillAmount = 1f;
					NextLvlImg.transform.parent.gameObject.SetActive (false);
				}
		}
	}
}
