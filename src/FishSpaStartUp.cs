/*
 * Drives the fish spa sequence: it restores saved nail colours, and after Timer seconds it marks
 * the end effect as seen and switches on the next objects; on later Awake calls in the fish spa
 * scene, that mark makes it destroy EndEffect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FishSpaStartUp : MonoBehaviour
{

    public GameObject[] Nails;
    [Space]
    public Color[] NailColors;

    [Space]
    public GameObject firstToActivate;
    public GameObject[] ToActivate;
    [Space]
    public float Timer;
    public GameObject EndEffect;

    void Awake()
    {
        if (SceneManager.GetActiveScene().name.Equals(Const.FISH_SPA))
        {
            // ActiveIt writes this flag as 1, so once a timer has run out, EndEffect is destroyed
            // on each later Awake here while the key stays 1.
            if (PlayerPrefs.GetInt(Const.FISH_SPA_END_EFFECT_DISABLE) == 1)
            {
                Destroy(EndEffect);
            }
            else if (!SceneManager.GetActiveScene().name.Equals(Const.FISH_SPA))
            {
                Destroy(EndEffect);
            }
        }
    }

    void Start()
    {
        StartCoroutine(ActiveIt(Timer));
        if (Nails != null)
        {
            for (int i = 0; i < Nails.Length; i++)
            {
                if (PlayerPrefs.HasKey(Const.NAIL_COLOR + Nails[i].name))
                {
                    // The stored int is an index into NailColors; nails without a saved key keep
                    // their scene colour.
                    Nails[i].GetComponent<SpriteRenderer>().color = NailColors[PlayerPrefs.GetInt(Const.NAIL_COLOR + Nails[i].name)];
                }

            }
        }
    }

    IEnumerator ActiveIt(float timer)
    {
        yield return new WaitForSeconds(timer);
        PlayerPrefs.SetInt(Const.FISH_SPA_END_EFFECT_DISABLE, 1);
        // An empty ToActivate falls back to the single firstToActivate object.
        if (ToActivate.Length >= 1)
        {
            foreach (GameObject obj in ToActivate)
            {
                obj.SetActive(true);
            }
        }
        else
        {
            firstToActivate.SetActive(true);
        }
    }
}
