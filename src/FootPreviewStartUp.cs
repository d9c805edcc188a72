/*
 * Restores a decorated foot from saved choices. For each nail, ring, neck and sticker object,
 * Start reads an index stored under a key made of a prefix plus the object's name, and applies the
 * colour or sprite at that index. Start also launches ActiveIt, which activates the ToActivate
 * objects after a delay and then resets LOADED_GALERY to 0. Because of that reset, the short 0.2 s
 * delay applies only to the first load after the gallery sets the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FootPreviewStartUp : MonoBehaviour {

    public GameObject[] Nails;
    public Color[] NailColors;

    [Space]

    public GameObject[] FingerRings;
    public Sprite[] Rings;

    [Space]

    public GameObject[] FootNecksObj;
    public Sprite[] FootNecks;

    [Space]

    public GameObject[] FootStickers;
    public Sprite[] Stickers;

    [Space]

    public GameObject[] ToActivate;

    [Space]
    public float Timer;

    void Start () {

        if(PlayerPrefs.GetInt(Const.LOADED_GALERY)==0)
        {
            StartCoroutine(ActiveIt(Timer));
        }
        else
        {
            StartCoroutine(ActiveIt(0.2f));
        }
   

        if (Nails != null)
        {
            for (int i = 0; i < Nails.Length; i++)
            {
                // Only objects with a saved key change, and the rest keep their scene look. For an
                // object named X, a value of 2 under NAIL_COLOR + X selects NailColors[2].
                if (PlayerPrefs.HasKey(Const.NAIL_COLOR + Nails[i].name))
                {
                    Nails[i].GetComponent<SpriteRenderer>().color = NailColors[PlayerPrefs.GetInt(Const.NAIL_COLOR + Nails[i].name)];
                }
            }
        }

        if (FingerRings != null)
        {
            for (int i = 0; i < FingerRings.Length; i++)
            {
                if (PlayerPrefs.HasKey(Const.FOOT_RING + FingerRings[i].name))
                {

                    FingerRings[i].GetComponent<SpriteRenderer>().sprite = Rings[PlayerPrefs.GetInt(Const.FOOT_RING + FingerRings[i].name)];
                }
            }
        }

        if (FootNecksObj != null)
        {
            for (int i = 0; i < FootNecksObj.Length; i++)
            {
                if (PlayerPrefs.HasKey(Const.FOOT_NECK + FootNecksObj[i].name))
                {
                    FootNecksObj[i].GetComponent<SpriteRenderer>().sprite = FootNecks[PlayerPrefs.GetInt(Const.FOOT_NECK + FootNecksObj[i].name)];
                }
            }
        }

        if (FootStickers != null)
        {
            for (int i = 0; i < FootStickers.Length; i++)
            {
                if (PlayerPrefs.HasKey(Const.FOOT_STICKER + FootStickers[i].name))
                {
                    FootStickers[i].GetComponent<SpriteRenderer>().sprite = Stickers[PlayerPrefs.GetInt(Const.FOOT_STICKER + FootStickers[i].name)];
                }
            }
        }

    }

    /// <summary>
    /// Waits the delay that Start chose from the flag: Timer, or 0.2 s after the gallery.
    /// </summary>
    IEnumerator ActiveIt(float timer)
    {
        yield return new WaitForSeconds(timer);

        for (int i = 0; i < ToActivate.Length; i++)
        {
            ToActivate[i].SetActive(true);
        }

        // Clearing the flag here means a later load of this scene waits the full Timer again.
        PlayerPrefs.SetInt(Const.LOADED_GALERY, 0);
    }

}
