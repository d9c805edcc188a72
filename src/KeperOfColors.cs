using UnityEngine;

public class KeperOfColors : MonoBehaviour {

	public Sprite[] NailColors;
	private int number = 0;
	// Use this for initialization
	void Start () {
		// Shows the colour saved under Const.NAIL_COLOR, or index 0 when nothing is saved yet,
		// since PlayerPrefs.GetInt then returns 0.
		number = PlayerPrefs.GetInt(Const.NAIL_COLOR);
		gameObject.GetComponent<SpriteRenderer>().sprite = NailColors[number];

	}

	private void OnMouseDown()
	{
		SoundManager.instance.PlayOneShotSound(0);
		// Steps from the shown sprite to the next and wraps past the last back to 0, so with 4
		// sprites and 0 shown the order is 1, 2, 3, 0.
		number++;
		if (number >= NailColors.Length)
		{
			number = 0;
		}
		gameObject.GetComponent<SpriteRenderer>().sprite = NailColors[number];

		PlayerPrefs.SetInt(Const.NAIL_COLOR, number);
	}
}
