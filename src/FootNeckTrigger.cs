/*
 * A dragged neck piece that touches a slot tagged FeetNeck puts the chosen sprite on that slot and
 * saves its index under FOOT_NECK plus the slot name. It then returns to where the drag began,
 * with no sprite and its collider off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FootNeckTrigger : MonoBehaviour {
	public GameObject FootNeckIcon;
	public GameObject Top, Bot;
	public GameObject Next;
	[Space]
	public Sprite[] Necks;
	Vector3 StartPos;

	void OnMouseDown(){
		StartPos = transform.position;
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag.Equals ("FeetNeck")) {
			PlayerPrefs.SetInt (Const.FOOT_NECK + col.gameObject.name, PlayerPrefs.GetInt (Const.COLOR_RING_NECK));
			col.GetComponent<SpriteRenderer> ().sprite = Necks[PlayerPrefs.GetInt(Const.COLOR_RING_NECK)];
			Resetor ();
			FootNeckIcon.SetActive (true);
			// Each placement fills toward the next step of 0.3, 0.6 and 1; once the bar is full,
			// no branch matches and nothing more fills.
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

	private void Resetor()
	{
		GetComponent<SpriteRenderer> ().sprite = null;
		GetComponent<BoxCollider2D> ().enabled = false;
		transform.position = StartPos;
	}

	/// <summary>
	/// Adds 0.02 per frame. Past 0.9 it hides the bar and enables Next, which has to have a Button.
	/// </summary>
	IEnumerator FillIt(float value)
	{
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
