/*
 * The Foot collider is enabled only while the mouse is held down on this object.
 */
using UnityEngine;

public class FootColliderActivate : MonoBehaviour {

	public GameObject Foot;

	void OnMouseDown(){
		Foot.GetComponent<BoxCollider2D> ().enabled = true;
	}
	void OnMouseUp(){
		Foot.GetComponent<BoxCollider2D> ().enabled = false;
	}
}
