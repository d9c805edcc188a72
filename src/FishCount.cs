/*
 * Fills the Top image in 2-second ticks at a rate set by the shared fishCount, which FishScript
 * raises through the static instance; at 0.95 fill it raises the saved LEVEL_UNLOCKED to at least
 * 5, enables the Next button and hides Top and Bot.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class FishCount : MonoBehaviour {

	public GameObject Top, Bot;
	public GameObject Next;

	public int fishCount;
	public static FishCount instance;

	float timer;

	void Awake()
	{
		fishCount = 0;
		instance = this;
	}

	void Update () {
		timer += Time.deltaTime;
		// From empty, 3 or more fish need 16 ticks (0.96), so 32 seconds, while no fish need 48
		// ticks.
		if (timer >= 2f) {
			if (fishCount == 0) {
				timer = 0f;
				Top.GetComponent<Image> ().fillAmount = Top.GetComponent<Image> ().fillAmount + 0.02f;
			} else if (fishCount <= 2) {
				timer = 0f;
				Top.GetComponent<Image> ().fillAmount = Top.GetComponent<Image> ().fillAmount + 0.03f;
			} else if (fishCount >= 3) {
				timer = 0f;
				Top.GetComponent<Image> ().fillAmount = Top.GetComponent<Image> ().fillAmount + 0.06f;
			}

			if (Top.GetComponent<Image> ().fillAmount >= 0.95f) {
				if (PlayerPrefs.GetInt (Const.LEVEL_UNLOCKED) < 5)
				{
					PlayerPrefs.SetInt(Const.LEVEL_UNLOCKED, 5);
				} 
				Next.GetComponent<Button> ().interactable = true;
				Top.SetActive (false);
				Bot.SetActive (false);
			}
		}
	}
}
