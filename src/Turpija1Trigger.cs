/*
 * A nail file that fades in nails tagged NailFile1Nails while it rests on them. Each nail whose
 * alpha reaches 0.8 is locked by disabling its collider, turned opaque white and counted;
 * CheckCount starts FillIt at ten, which raises the progress image to 0.45, enables NextTool and
 * hides this file's parent. The file sound is shared through SoundManager's canPlaySound flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Turpija1Trigger : MonoBehaviour
{

    public GameObject N1Feet;
    public GameObject N2Feet;
    public GameObject N3Feet;
    public GameObject N4Feet;
    public GameObject N5Feet;

    public GameObject N11Feet;
    public GameObject N21Feet;
    public GameObject N31Feet;
    public GameObject N41Feet;
    public GameObject N51Feet;

    [Space]
    public GameObject NextTool;

    [Space]
    public float cleaningSpeed;

    [Space]
    public GameObject NextLvlImg;

    private int count;

    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag.Equals("NailFile1Nails"))
        {
            // Plays the file sound when the flag allows, then blocks it until a nail is done.
            if (SoundManager.instance.canPlaySound == true)
            {
                SoundManager.instance.PlayOneShotSound(15);
                SoundManager.instance.canPlaySound = false;
            }
            col.GetComponent<SpriteRenderer>().color = col.GetComponent<SpriteRenderer>().color + new Color(0, 0, 0, cleaningSpeed);


            // Starting from alpha 0 with cleaningSpeed 0.03, a nail crosses 0.8 after 27 steps
            // (0.81).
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
    /// Uses its parameter, not the field; here it receives the field after each finished nail.
    /// </summary>
    public void CheckCount(int count)
    {
        if (count >= 10)
        {
            SoundManager.instance.StopSound();
            SoundManager.instance.canPlaySound = true;
            StartCoroutine(FillIt(0.45f));
        }
    }

    public void ChangeColor(GameObject changeIt)
    {
        changeIt.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
    }

    void StophSound()
    {
        SoundManager.instance.canPlaySound = true;
        SoundManager.instance.StopSound();
    }

    IEnumerator FillIt(float value)
    {
        // From empty the fill passes 0.45 on the 23rd frame (0.46).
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
