/*
 * Assigns a random material from myMaterials to the renderer at start.
 */
using UnityEngine;

public class ChangeParticleMat : MonoBehaviour {

	public Material[] myMaterials;
	bool running;

	void Start () {
		if (!running) {
			running = true;
			int random = Random.Range (0, myMaterials.Length);
			GetComponent<Renderer> ().material = myMaterials [random];
		}
	}
}
