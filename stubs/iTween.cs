// Replacement for the iTween tweening library (outside code, not served by a registry): only the
// one member the scripts call, ShakeScale.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 amount, rest;
	float left;

	/// <summary>Shakes the target's localScale within plus or minus amount for time seconds of frames, then puts it back.</summary>
	public static void ShakeScale (GameObject target, Vector3 amount, float time) {
		iTween tween = target.GetComponent<iTween> () ?? target.AddComponent<iTween> ();
		if (tween.left <= 0)
			tween.rest = target.transform.localScale;
		tween.amount = amount;
		tween.left = time;
	}

	void Update () {
		if (left <= 0)
			return;
		left -= Time.deltaTime;
		transform.localScale = left <= 0 ? rest : rest + new Vector3 (Random.Range (-amount.x, amount.x), Random.Range (-amount.y, amount.y), Random.Range (-amount.z, amount.z));
	}
}
