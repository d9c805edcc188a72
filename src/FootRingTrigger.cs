/*
 * A dragged ring that touches a slot tagged FootRing puts the ring sprite picked last on that slot
 * and saves its index under FOOT_RING plus the slot name. It then resets to its drag start, with
 * no sprite and its collider off, and shows the ring icon again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FootRingTrigger : MonoBehaviour {
	public GameObject RingIcon;
	public GameObject Top, Bot;
	public GameObject Next;
	[Space]
	public Sprite[] Rings;
	Vector3 StartPos;



	void OnTriggerEnter2D(Collider2D col){
		if (col.tag.Equals ("FootRing")) {
			PlayerPrefs.SetInt (Const.FOOT_RING + col.gameObject.name, PlayerPrefs.GetInt (Const.COLOR_RING_NECK));
			col.GetComponent<SpriteRenderer> ().sprite = Rings[PlayerPrefs.GetInt(Const.COLOR_RING_NECK)];
			Resetor ();
			RingIcon.SetActive (true);
			if (Top.GetComponent<Image> ().fillAmount < 0.3f) {
				StartCoroutine (FillIt (0.3f));
			}
			else if (Top.GetComponent<Image> ().fillAmount < 0.6f) {
				StartCoroutine (FillIt (0.6f));
			}else if (Top.GetComponent<Image> ().fillAmount < 1f) {
				StartCoroutine (FillIt (1f));
			}
		}
	}

	/// <summary>
	/// Resetor goes back to this position, so a ring that reaches a slot without a mouse press
	/// first returns to its default position.
	/// </summary>
	void OnMouseDown(){
		StartPos = transform.position;
	}

	private void Resetor()
	{
		GetComponent<SpriteRenderer> ().sprite = null;
		GetComponent<BoxCollider2D> ().enabled = false;
		transform.position = StartPos;
	}

	IEnumerator FillIt(float value)
	{
		// From 0.6 toward 1, the fill crosses 0.9 at 0.92, and the bar is then hidden and Next is
		// enabled.
		while (Top.GetComponent<Image> ().fillAmount < value) {
			yield return new WaitForEndOfFrame ();
			Top.GetComponent<Image> ().fillAmount += 0.02f;
			if(Top.GetComponent<Image>().fillAmount >= 0.9f){
				yield return new WaitForEndOfFrame ();
				Top.SetActive (false);
				Bot.SetActive (false);
				Next.GetComponent<Button> ().interactable = true;
			}
		}	
	}
}
