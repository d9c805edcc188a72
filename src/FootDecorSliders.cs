/*
 * Handles the decoration picker. Tapping the ring icon hides it and slides the menu in. Picking a
 * ring, neck piece or sticker slides the menu out, puts the chosen sprite on the matching
 * draggable piece, enables that piece's collider and saves the chosen index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FootDecorSliders : MonoBehaviour {
	[Space]
	public GameObject RingIcon;

	[Space]
	public GameObject Ring;
	public GameObject FootNeck;
	public GameObject FootSticker;

	[Space]
	public Sprite[] RingSprites;
	public Sprite[] FootNeckSprites;
	public Sprite[] Stickers;

	[Space]
	public GameObject RingAnim;

	public void RingIconPress(){
		SoundManager.instance.PlayOneShotSound (0);
		RingIcon.SetActive (false);
		RingAnim.GetComponent<Animator> ().SetTrigger ("Slide1");
	}
	public void RingPress(int Item){
		SoundManager.instance.PlayOneShotSound (0);
		RingAnim.GetComponent<Animator> ().SetTrigger ("UnSlide1");

		Ring.GetComponent<SpriteRenderer> ().sprite = RingSprites [Item];
		Ring.GetComponent<BoxCollider2D> ().enabled = true;
		// All three pickers write the same key, so the trigger scripts read back the last pick as
		// an index into their own sprite arrays. That index must fit those arrays.
		PlayerPrefs.SetInt (Const.COLOR_RING_NECK, Item);
	}

	public void FootNeckPress(int Item){
		SoundManager.instance.PlayOneShotSound (0);
		RingAnim.GetComponent<Animator> ().SetTrigger ("UnSlide1");

		FootNeck.GetComponent<SpriteRenderer> ().sprite = FootNeckSprites [Item];
		FootNeck.GetComponent<BoxCollider2D> ().enabled = true;
		PlayerPrefs.SetInt (Const.COLOR_RING_NECK, Item);
	}

	public void StickerPress(int Item){
		SoundManager.instance.PlayOneShotSound (0);
		RingAnim.GetComponent<Animator> ().SetTrigger ("UnSlide1");

		FootSticker.GetComponent<SpriteRenderer> ().sprite = Stickers [Item];
		FootSticker.GetComponent<BoxCollider2D> ().enabled = true;
		PlayerPrefs.SetInt (Const.COLOR_RING_NECK, Item);
	}
}
