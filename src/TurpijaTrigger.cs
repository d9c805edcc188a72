/*
 * A nail file for nails tagged NailFileNails: while it rests on one, that nail fades in; a nail at
 * alpha 0.8 has its collider disabled and its colour set to opaque light grey, and ten finished
 * nails fill the progress image to 0.3 before NextTool is enabled and this file's parent is
 * hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TurpijaTrigger : MonoBehaviour
{

    public GameObject NailAfter12;
    public GameObject NailAfter22;
    public GameObject NailAfter32;
    public GameObject NailAfter42;
    public GameObject NailAfter52;

    public GameObject NailAfter1;
    public GameObject NailAfter2;
    public GameObject NailAfter3;
    public GameObject NailAfter4;
    public GameObject NailAfter5;

    [Space]
    public GameObject NextTool;

    [Space]
    public float cleaningSpeed;

    [Space]
    public GameObject NextLvlImg;

    int count;

    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag.Equals("NailFileNails"))
        {
            if (SoundManager.instance.canPlaySound == true)
            {
                SoundManager.instance.PlayOneShotSound(15);
                SoundManager.instance.canPlaySound = false;
            }
            col.GetComponent<SpriteRenderer>().color = col.GetComponent<SpriteRenderer>().color + new Color(0, 0, 0, cleaningSpeed);


            // Disabling the collider ends the stay callbacks for that nail, so it is counted once.
            if (col.GetComponent<SpriteRenderer>().color.a >= 0.8f)
            {
                SoundManager.instance.canPlaySound = true;
                col.GetComponent<BoxCollider2D>().enabled = false;
                ChangeColor(col.gameObject);
                count = count + 1;
                CheckCount(count);
            }
        }
    }

    /// <summary>
    /// Stops the file sound but leaves canPlaySound as the stay handler set it, which was true just
    /// before.
    /// </summary>
    public void CheckCount(int count)
    {
        if (count >= 10)
        {
            SoundManager.instance.StopSound();
            StartCoroutine(FillIt(0.3f));
        }
    }

    public void ChangeColor(GameObject obj)
    {
        obj.GetComponent<SpriteRenderer>().color = new Color(0.9f, 0.9f, 0.9f, 1f);
    }

    /// <summary>
    /// Sets a sprite to transparent white, alpha 0, the level from which the stay fade-in would
    /// rise again.
    /// </summary>
    public void ZeroColor(GameObject obj)
    {
        obj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
    }

    void StophSound()
    {
        SoundManager.instance.canPlaySound = true;
        SoundManager.instance.StopSound();
    }

    IEnumerator FillIt(float value)
    {
        // From empty the 0.02 steps reach 0.3 after about 15 frames; deactivating the parent stops
        // the coroutine.
        while (NextLvlImg.GetComponent<Image>().fillAmount <= value)
        {
            yield return new WaitForEndOfFrame();
            NextLvlImg.GetComponent<Image>().fillAmount = NextLvlImg.GetComponent<Image>().fillAmount + 0.02f;
            if (NextLvlImg.GetComponent<Image>().fillAmount >= value)
            {
                BlinkAnimation.instance.ActivateNextBlinkAnim(NextTool);
                NextTool.GetComponent<BoxCollider2D>().enabled = true;
                this.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
