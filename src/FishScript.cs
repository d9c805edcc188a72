/*
 * Tapping adds fish to the tank: each click spawns a splash and a fish under Fishtank and bumps
 * FishCount's shared count, capped at three.
 */
using UnityEngine;

public class FishScript : MonoBehaviour {

	public GameObject FishPref;
	public GameObject Fishtank;
	public GameObject SplashEffect;
	public GameObject EatingStuffEffect;
	public GameObject FishPopUp;

	[Space]
	public string[] TriggerAnim;

	[Space]
	public string[] TriggerCircle;

	int fishSpawned;


	void Start () {
		// TriggerAnim must have an entry at index fishCount, as that count stands when Start runs.
		GetComponent<Animator> ().SetTrigger (TriggerAnim [FishCount.instance.fishCount]);
	}

	void OnMouseDown()
	{
		FishPopUp.SetActive (false);
		if (FishCount.instance.fishCount < 3) {
			SoundManager.instance.PlayOneShotSound (19);
			Instantiate (SplashEffect, this.transform.position, this.transform.rotation);
			GameObject fish = Instantiate (FishPref, this.transform.position, this.transform.rotation);
			fish.transform.SetParent (Fishtank.transform);
			FishCount.instance.fishCount = FishCount.instance.fishCount + 1;
		}
	}

	/// <summary>
	/// Public; spawns the eating effect as a child of this object and plays sound 12.
	/// </summary>
	public void EatStuff()
	{
		GameObject eatStuff = Instantiate (EatingStuffEffect, this.transform.position, EatingStuffEffect.transform.rotation);
		eatStuff.transform.parent = gameObject.transform;
		SoundManager.instance.PlayOneShotSound (12);
	}
}
