/*
 * Clicking a placed decoration clears its sprite and deletes its saved PlayerPrefs entry, whose
 * key joins the tag's prefix to this object's name.
 */
using UnityEngine;

public class DeleteDecorationScript : MonoBehaviour {
	void OnMouseDown(){
		this.GetComponent<SpriteRenderer> ().sprite = null;
		if (tag.Equals ("FeetNeck")) {
			PlayerPrefs.DeleteKey (Const.FOOT_NECK + this.gameObject.name);
		} 
		else if (tag.Equals ("FootRing")) {
			PlayerPrefs.DeleteKey (Const.FOOT_RING + this.gameObject.name);
		}
		else if (tag.Equals ("FeetSticker")) {
			PlayerPrefs.DeleteKey (Const.FOOT_STICKER + this.gameObject.name);
		}

	}
}
