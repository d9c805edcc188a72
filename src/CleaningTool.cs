/*
 * Drives a shower or towel tool, chosen by this object's name, over water bubbles. While touching
 * a bubble, it steps the bubble's alpha up (shower) or down (towel) on each physics step and
 * starts a looping sound once per contact. A bubble counts as done at a threshold and loses its
 * collider. The shared PlayerPrefs flag DONE_WITH_TOOL makes the first finished bubble only set
 * the flag; any bubble finished while the flag is set starts FillIt. FillIt grows the progress
 * image, then either opens the next step or, at a full bar, the next level, and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CleaningTool : MonoBehaviour
{
    /// <summary>
    /// Alpha added or removed per OnTriggerStay2D call. At 0.05, the shower needs 18 calls to take
    /// a bubble from 0 to 0.9.
    /// </summary>
    public float cleanSpeed;
    public GameObject DustFeet;
    public GameObject[] WetFeet;

    /// <summary>
    /// Set only by the shower branch. It tells FillIt to hand over to SecondToActivate and hide
    /// this tool's parent.
    /// </summary>
    bool firstTimeShower;

    [Space]
    public GameObject NextToactivate;
    public GameObject SecondToActivate;

    [Space]
    public Sprite SpongeBubble;

    [Space]
    public Image NextLvlImg;

    int countSoap;
    int countWater;


    Vector3 ShowerPos;

    void Start()
    {
        if (gameObject.name.Equals("Shower"))
        {
            ShowerPos = (gameObject.transform.position);
        }

    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // The gel and the shower keep the loop sound going when they leave a collider, so dragging
        // between water bubbles does not restart it on every exit.
        if (!name.Equals("Gel") && !name.Equals("Shower"))
        {
            // Setting canPlaySound back to true lets the next contact start its loop sound again.
            SoundManager.instance.StopSound();
            SoundManager.instance.canPlaySound = true;
        }

    }
    private void OnTriggerStay2D(Collider2D col)
    {



        // Only bubbles already tagged WaterBubble react; any other collider is ignored.
        if (col.CompareTag("WaterBubble"))
        {
            switch (name)
            {
                case "Shower":
                    // canPlaySound is shared through SoundManager, so the loop starts once per
                    // contact rather than on every physics step.
                    if (SoundManager.instance.canPlaySound)
                    {
                        SoundManager.instance.PlayLoopSound(2);
                        SoundManager.instance.canPlaySound = false;
                    }
                    col.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, cleanSpeed);
                    // Testing against 0.9 lets a bubble finish however the cleanSpeed steps land
                    // near 1; the colour is then snapped to opaque white.
                    if (col.GetComponent<SpriteRenderer>().color.a >= .9f)
                    {
                        col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        firstTimeShower = true;
                        col.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                        // The first finished bubble only sets the flag. A bubble finished while
                        // the flag is already 1 stops the loop and fills the bar to 0.8.
                        if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL, 0) != 0)
                        {
                            SoundManager.instance.StopSound();
                            SoundManager.instance.canPlaySound = true;
                            StartCoroutine(FillIt(.8f));
                        }
                        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);
                    }
                    break;
                case "Towel":
                    if (SoundManager.instance.canPlaySound)
                    {
                        SoundManager.instance.PlayLoopSound(4);
                        SoundManager.instance.canPlaySound = false;
                    }
                    col.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, cleanSpeed);
                    // Mirrors the shower. A bubble is done at alpha 0.1 and made fully
                    // transparent; one finished while the flag is set is also hidden and fills the
                    // bar to 1, which FillIt treats as the level's end.
                    if (col.GetComponent<SpriteRenderer>().color.a <= .1f)
                    {
                        col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        col.GetComponent<BoxCollider2D>().enabled = false;
                        countSoap++;
                        col.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL, 0) != 0)
                        {
                            SoundManager.instance.StopSound();
                            SoundManager.instance.canPlaySound = true;
                            col.gameObject.SetActive(false);
                            StartCoroutine(FillIt(1));
                        }
                        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);
                    }
                    break;
            }




        }


    }



    /// <summary>
    /// Raises the progress bar by 0.02 per frame until it reaches value, so a jump of 0.2 takes
    /// about 10 frames.
    /// </summary>
    IEnumerator FillIt(float value)
    {
        while (NextLvlImg.fillAmount < value)
        {
            yield return new WaitForEndOfFrame();
            NextLvlImg.fillAmount = NextLvlImg.fillAmount + 0.02f;
            // This runs on the last pass of the loop, once fillAmount reaches value.
            if (NextLvlImg.fillAmount >= value)
            {

                if (firstTimeShower)
                {
                    BlinkAnimation.instance.ActivateNextBlinkAnim(SecondToActivate);
                    SecondToActivate.GetComponent<BoxCollider2D>().enabled = true;
                    // Hiding the parent stops this coroutine at its next wait; the loop ends on
                    // this pass, so the lines after it and the flag reset at the end still run.
                    this.gameObject.transform.parent.gameObject.SetActive(false);
                }

                // Reached by a fill to 1, the towel's target. It shows and enables the next-level
                // control and raises LEVEL_UNLOCKED to at least 2, never lowering a higher value.
                if (NextLvlImg.fillAmount >= 1)
                {
                    NextToactivate.SetActive(true);
                    if (NextToactivate.GetComponent<Button>() != null)
                    {
                        NextToactivate.GetComponent<Button>().interactable = true;
                    }
                    if (PlayerPrefs.GetInt(Const.LEVEL_UNLOCKED) < 2) { PlayerPrefs.SetInt(Const.LEVEL_UNLOCKED, 2); }

                    NextLvlImg.transform.parent.gameObject.SetActive(false);
                    this.gameObject.SetActive(false);

                }
                else
                {
                    // Below a full bar, the wet feet are made touchable so the towel step can
                    // follow.
                    foreach (GameObject WetFoot in WetFeet)
                    {
                        WetFoot.GetComponent<BoxCollider2D>().enabled = true;
                    }
                }

                // Turns off this tool's own collider so it cannot start another fill.
                GetComponent<BoxCollider2D>().enabled = false;



            }
        }
        // Clearing the flag means the next tool's first finished target only sets it again.
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);
    }

}
