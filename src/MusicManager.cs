/*
 * Keeps one music AudioSource alive across scene loads through a static instance. It starts clips
 * with a gradual fade-in, and the stored music preference decides whether PlayLoopSound plays
 * anything.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MusicManager : MonoBehaviour {

	//Inspector Variables
	public AudioClip[] musicClips;

	//Static Instance
	public static MusicManager  instance;

	void Awake()
	{
		// Starting silent makes the first fade rise from zero.
		GetComponent<AudioSource> ().volume = 0;
		instance = this;
		GameObject.DontDestroyOnLoad (gameObject);
	}

	public void PlayLoopSound(int trackNumber){
        // PlayerPrefs.GetInt returns 0 for a missing key, so music stays off until the preference
        // is set to a nonzero value.
        if (SoundOnOrOff())
        {
            GetComponent<AudioSource>().clip = musicClips[trackNumber];
            GetComponent<AudioSource>().Play();
            StartCoroutine(SoundFader());
        }
	}

	public bool SoundOnOrOff(){
		if ( PlayerPrefs.GetInt (Const.MUSIC) != 0 )
			return true;
		else 
			return false; 
	}

	public void StartThemeVolume()
	{
		GetComponent<AudioSource>().volume = 0;
	}

	public void PlayMusic()
	{
		GetComponent<AudioSource>().Play();
		StartCoroutine (SoundFader ());
	}

	public void StopMusic()
	{
		GetComponent<AudioSource>().Stop ();
	}
	public IEnumerator SoundFader()
	{
		// Volume rises by 0.01 per frame, so fading from 0 to 1 takes about 100 frames.
		while (GetComponent<AudioSource> ().volume < 1) {
			yield return new WaitForEndOfFrame ();
			GetComponent<AudioSource> ().volume += 0.01f;
		}
	}
	public IEnumerator SoundFadeOut()
	{
		// The fade stops once volume is at or below 0.1, so it never reaches silence. Going down
		// from 1 takes about 90 frames.
		while (GetComponent<AudioSource> ().volume > 0.1) {
			yield return new WaitForEndOfFrame ();
			GetComponent<AudioSource> ().volume -= 0.01f;
		}	
	}
}
