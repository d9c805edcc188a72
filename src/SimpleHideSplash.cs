/*
 * Runs a timed splash: the overlay starts transparent and fades in over 0.5 s after 2.5 s, a
 * loading object shows for 3 s, and then the start button appears. Pressing that button shows an
 * interstitial and loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class SimpleHideSplash : MonoBehaviour {

    public Image overlay;
    public GameObject loading;
    public GameObject startButton;
	// Use this for initialization
	void Start () {
        overlay.canvasRenderer.SetAlpha(0f);
        StartCoroutine(HideMe());
    }

    /// <summary>
    /// The start button appears after 6 seconds of scaled time in total.
    /// </summary>
    public IEnumerator HideMe()
    {
        yield return new WaitForSeconds(2.5f);
        overlay.CrossFadeAlpha(1f, 0.5f, false);
        yield return new WaitForSeconds(0.5f);
        loading.SetActive(true);
        yield return new WaitForSeconds(3f);
        loading.SetActive(false);
        startButton.SetActive(true);
        
    }

    public void OnStartButtonClicked()
    {
        AdvertisementManager.instance.ShowEntranceInterstitial();
        SceneManager.LoadScene(1);
    }
}
