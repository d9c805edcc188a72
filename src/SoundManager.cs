using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	//Inspector Variables
	public AudioClip[] soundClips;

	//Static Instance
	public static SoundManager instance;

	// Lets a looping tool sound start once per press; the tools clear it when they start a loop
	// and set it again when they stop.
	public bool canPlaySound = true;

	void Awake()
	{
		instance = this;
		GameObject.DontDestroyOnLoad (gameObject);
	}

	public void PlayOneShotSound(int soundNumber){
		if (SoundOnOrOff())
		{
			GetComponent<AudioSource>().PlayOneShot(soundClips[soundNumber]);
		}
	}

	public void PlayLoopSound(int soundNumber){
		if (SoundOnOrOff())
		{
			GetComponent<AudioSource>().clip = soundClips[soundNumber];
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().Play();
		}
	}

	public bool SoundOnOrOff(){
		// A missing key reads as 0, so sound stays off until the preference is set to nonzero.
		if ( PlayerPrefs.GetInt (Const.SOUND) != 0 )
			return true;
		else 
			return false; 
	}

	public void StopSound()
	{
		GetComponent<AudioSource>().Stop ();
	}

	public void PauseSound()
	{
		GetComponent<AudioSource>().Pause ();
	}

	public void UnPauseSound()
	{
		GetComponent<AudioSource>().UnPause ();
	}
}
