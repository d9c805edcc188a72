/*
 * Picks the animator trigger at scene start from the scene name and the saved fish spa back flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NailPolishEffectEnd : MonoBehaviour
{
    void Start()
    {
        // Result: Down when exactly one of "scene is pedicure" and "flag is 1" holds, Up when both
        // or neither do; a missing key reads as 0.
        if (SceneManager.GetActiveScene().name.Equals(Const.PEDICURE) && PlayerPrefs.GetInt(Const.FISH_SPA_BACK_EFFECT, 0) != 1)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Down");
        }
        else if (PlayerPrefs.GetInt(Const.FISH_SPA_BACK_EFFECT, 0) != 1)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Up");
        }
        else
        {
            if (PlayerPrefs.GetInt(Const.FISH_SPA_BACK_EFFECT, 0) == 1 && SceneManager.GetActiveScene().name.Equals(Const.PEDICURE))
            {
                gameObject.GetComponent<Animator>().SetTrigger("Up");
            }
            else
            {
                gameObject.GetComponent<Animator>().SetTrigger("Down");
            }
        }
    }
}
