/*
 * Tweezers that fade Wound sprites while touching them, remove each at alpha 0.1 or below, and
 * after ten fill the progress image to 0.75, then enable NextTool and its first child's collider
 * and hide their own parent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TweesersCol : MonoBehaviour
{


    public float cleaningSpeed;

    [Space]
    public GameObject NextTool;

    [Space]
    public GameObject NextLvlImg;

    int count;

    /// <summary>
    /// Runs for any collider leaving, not only wounds, and resets the shared sound flag.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        SoundManager.instance.StopSound();
        SoundManager.instance.canPlaySound = true;
    }

    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.gameObject.CompareTag("Wound"))
        {
            SoundManager.instance.PlayLoopSound(14);
            SoundManager.instance.canPlaySound = false;
            col.gameObject.GetComponent<SpriteRenderer>().color = col.gameObject.GetComponent<SpriteRenderer>().color - new Color(0, 0, 0, cleaningSpeed);

            // With cleaningSpeed 0.04 a fully opaque wound drops to 0.08 after 23 steps.
            if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= 0.1f)
            {
                SoundManager.instance.canPlaySound = true;
                SoundManager.instance.StopSound();
                count = count + 1;
                col.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                col.gameObject.SetActive(false);
            }

            // Checked on every Wound stay, not only just after a removal.
            if (count >= 10)
            {
                StartCoroutine(FillIt(0.75f));
            }
        }
    }

    IEnumerator FillIt(float value)
    {
        // From empty, the fill passes 0.75 on the 38th frame (0.76).
        while (NextLvlImg.GetComponent<Image>().fillAmount <= value)
        {
            yield return new WaitForEndOfFrame();
            NextLvlImg.GetComponent<Image>().fillAmount = NextLvlImg.GetComponent<Image>().fillAmount + 0.02f;
            if (NextLvlImg.GetComponent<Image>().fillAmount >= value)
            {
                BlinkAnimation.instance.ActivateNextBlinkAnim(NextTool);
                NextTool.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                NextTool.GetComponent<BoxCollider2D>().enabled = true;
                this.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
