/*
 * Handles the level's UI buttons: stepping forward or back by build index, and opening, confirming
 * or closing a quit prompt. Every button except Next plays sound 0 first; Next shows an end effect
 * and waits before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiPedicure : MonoBehaviour {

    public GameObject Quit;

    [Space]
    public float Timer;
    public GameObject EndOfLevelEffect;

    public void OnNextPress()
    {
        EndOfLevelEffect.SetActive(true);
        StartCoroutine(WaitForStuff(Timer));
    }

    public void OnBackPress()
    {
        SoundManager.instance.PlayOneShotSound(0);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void OnQuitPress()
    {
        SoundManager.instance.PlayOneShotSound(0);

        Quit.SetActive(true);
    }

    public void OnYesPress()
    {
        SoundManager.instance.PlayOneShotSound(0);

        SceneManager.LoadScene(Const.START_SCENE);
    }

    public void OnNoPress()
    {
        SoundManager.instance.PlayOneShotSound(0);

        Quit.SetActive(false);
    }

    IEnumerator WaitForStuff(float timer)
    {
        // Delays by Timer seconds so the end-of-level effect can play before the next scene loads.
        yield return new WaitForSeconds(timer);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    
}
