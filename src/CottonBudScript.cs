/*
 * Cleans ten toenails, five per foot, with a cotton bud. While the bud touches a nail collider,
 * matched by its exact object name, the nail's alpha drops by cleanSpeed each physics step. When
 * alpha reaches the threshold, the nail is made fully transparent. The first time only, a sound
 * plays, the nail's collider is turned off and a shared counter rises. When the counter reaches
 * ten, FillIt advances the progress bar, starts the blink on the next tool and hides the bud.
 * OnEnable turns all listed nail colliders back on each time the bud is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CottonBudScript : MonoBehaviour
{
    /// <summary>
    /// Alpha taken off a touched nail per OnTriggerStay2D call. At 0.05, a nail starting opaque
    /// reaches 0.2 after 16 calls.
    /// </summary>
    public float cleanSpeed;
    [Space]
    public GameObject[] FeetNailsWhite;
    [Space]
    
    //foot 1
    bool firstNailDone;
    bool secondNailDone;
    bool thirdNailDone;
    bool fourthNailDone;
    bool fifthNailDone;

    //foot 2
    bool firstNailDone1;
    bool secondNailDone1;
    bool thirdNailDone1;
    bool fourthNailDone1;
    bool fifthNailDone1;

    bool SmellyScene;

    public GameObject ActivateNext;



    [Space]
    public GameObject NextLvlImg;


    /// <summary>
    /// Nails finished so far, across both feet. It is never reset, and the per-nail done flags stop
    /// a nail from counting twice, so it passes 10 only once and CheckForEnd starts FillIt once.
    /// </summary>
    int count;

    Color setColor;
    bool once;
    static Dictionary<string, int> el;
    void OnEnable()
    {
        // Lets the nails take contacts again after an earlier pass turned their colliders off. It
        // throws if a listed object has no BoxCollider2D.
        foreach (GameObject go in FeetNailsWhite)
        {
            go.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    void OnTriggerStay2D(Collider2D col)
    {


        // Dispatch is on the touched collider's name, so a nail must be named exactly FirstNail to
        // FifthNail or FirstNail1 to FifthNail1; any other name is ignored.
        switch (col.name)
        {
            //==========foot 1================

            case "FirstNail":
                ChangeAlpha(col.gameObject, cleanSpeed);

                // Snapping to 0 at 0.2 hides the faint remainder at once. The snap runs on every
                // such call, but the sound, collider change and count run only on the nail's
                // first.
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!firstNailDone)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        firstNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }

                }
                break;
            case "SecondNail":
                ChangeAlpha(col.gameObject, cleanSpeed);


                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!secondNailDone)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        secondNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }

                }
                break;

            case "ThirdNail":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!thirdNailDone)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        thirdNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;

            case "FourthNail":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!fourthNailDone)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        fourthNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }
                }

                break;

            case "FifthNail":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!fifthNailDone)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        fifthNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }

                }
                break;
            //==========Foot 2================
            case "FirstNail1":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!firstNailDone1)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        firstNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }

                }
                break;
            case "SecondNail1":
                ChangeAlpha(col.gameObject, cleanSpeed);

                // This nail finishes lower, at alpha 0.1. At a cleanSpeed of 0.05, that takes two
                // more steps than the others.
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .1f)
                {
                    SetAlpha(col.gameObject);
                    if (!secondNailDone1)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        secondNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }

                }
                break;

            case "ThirdNail1":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!thirdNailDone1)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        thirdNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;

            case "FourthNail1":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!fourthNailDone1)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        fourthNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }

                break;

            case "FifthNail1":
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    SetAlpha(col.gameObject);
                    if (!fifthNailDone1)
                    {
                        PlayCottonBudSound();
                        DisableCollidor(col.gameObject);
                        fifthNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }

                }
                break;

        }
    }
    /// <summary>
    /// Subtracting a colour that has only alpha set leaves r, g and b as they are.
    /// </summary>
    void ChangeAlpha(GameObject nail, float value)
    {
        nail.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, value);
    }

    void CheckForEnd(int count)
    {
        // Ten matches the ten nail cases; with fewer reachable nails, the bar never advances from
        // here.
        if (count == 10)
        {
            StartCoroutine(FillIt(.25f));
        }
    }

    void SetAlpha(GameObject col)
    {
        // Keeps the tint and zeroes only alpha, so the nail is invisible but keeps its colour.
        col.GetComponent<SpriteRenderer>().color = new Color(col.GetComponent<SpriteRenderer>().color.r, col.GetComponent<SpriteRenderer>().color.g, col.GetComponent<SpriteRenderer>().color.b, 0);
    }

    private void PlayCottonBudSound()
    {
        SoundManager.instance.PlayOneShotSound(18);
        // The flag is left false here, so a loop sound gated on it cannot start until other code
        // sets it back to true.
        SoundManager.instance.canPlaySound = false;
    }

    private void DisableCollidor(GameObject GO)
    {
        GO.GetComponent<BoxCollider2D>().enabled = false;
    }


    IEnumerator FillIt(float value)
    {
        // Adds 0.02 per frame. From 0.17, the bar reaches 0.25 in about 4 frames, and the
        // hand-over inside runs on the first pass at or above value.
        while (NextLvlImg.GetComponent<Image>().fillAmount <= value)
        {
            yield return new WaitForEndOfFrame();
            NextLvlImg.GetComponent<Image>().fillAmount += .02f;
            if (NextLvlImg.GetComponent<Image>().fillAmount >= value)
            {
                BlinkAnimation.instance.ActivateNextBlinkAnim(ActivateNext);
                ActivateNext.GetComponent<BoxCollider2D>().enabled = true;
                // Hiding the bud stops this coroutine at its next wait, so the bar climbs no
                // further than this pass.
                this.gameObject.SetActive(false);
            }

        }
    }



}
