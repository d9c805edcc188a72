/*
 * Survives scene loads and fires its Animator's Down trigger once on start.
 */
using UnityEngine;

public class WhirpoolEndEffect : MonoBehaviour {

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        GetComponent<Animator>().SetTrigger("Down");
    }

}
