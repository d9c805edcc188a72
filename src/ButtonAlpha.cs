using UnityEngine;
using UnityEngine.UI;

public class ButtonAlpha : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Taps on pixels with alpha below 0.7 pass through, so transparent parts of the sprite are
		// not clickable.
		GetComponent<Image> ().alphaHitTestMinimumThreshold = 0.7f;
	}
}
