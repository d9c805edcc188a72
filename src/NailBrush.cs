/*
 * Makes nail colliders opaque when this object is dragged over them, and counts each of the ten
 * named nails once. While this object overlaps a nail, OnTriggerStay2D makes that nail fully
 * opaque and, the first time per nail, raises a shared counter. When the counter reaches 10,
 * CheckForEnd saves progress in PlayerPrefs outside the smelly-foot scene and starts FillIt.
 * FillIt grows a progress image each frame, then reveals the next object. In the smelly-foot
 * scene, the sprite swaps on press and release and each nail's collider is switched off after
 * contact. A sound plays once per stroke there, gated by the shared canPlaySound flag on
 * SoundManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class NailBrush : MonoBehaviour
{
    public float cleanSpeed;
    /// <summary>
    /// Shown while the mouse is held on this object in the smelly-foot scene; kapiSprite is put
    /// back on release.
    /// </summary>
    public Sprite pipet;
    public Sprite kapiSprite;

    [Space]
    public Color[] NailColors;

    /// <summary>
    /// Revealed once FillIt reaches its target; in the smelly-foot scene it also gets its collider
    /// and its first child's CottonBudScript enabled.
    /// </summary>
    public GameObject ActivateNext;
    /// <summary>
    /// NextLvlImg's Image fillAmount is advanced by FillIt, and its parent is hidden once the fill
    /// reaches 0.95.
    /// </summary>
    [Space]
    public GameObject NextLvlImg;

    #region local Variables

    /// <summary>
    /// One flag per collider name in OnTriggerStay2D, set on the first contact so each nail raises
    /// count only once, however many frames the overlap lasts.
    /// </summary>
    private bool firstNailDone;
    private bool secondNailDone;
    private bool thirdNailDone;
    private bool fourthNailDone;
    private bool fifthNailDone;

    /// <summary>
    /// Same for the five colliders whose names end in 1; the ten flags together let count reach
    /// exactly 10.
    /// </summary>
    private bool firstNailDone1;
    private bool secondNailDone1;
    private bool thirdNailDone1;
    private bool fourthNailDone1;
    private bool fifthNailDone1;
    
    /// <summary>
    /// Set in CheckForEnd right after FillIt starts; FillIt yields a frame before its first check,
    /// so it already reads this as true.
    /// </summary>
    private bool SmellyScene;

    /// <summary>
    /// Number of distinct nails finished; CheckForEnd acts only when it equals 10.
    /// </summary>
    private int count = 0;
    private bool checkScene;
    private bool once;

    private Color setColor;

    #endregion
    /// <summary>
    /// Only the smelly-foot scene swaps the sprite on press; other scenes keep theirs.
    /// </summary>
    private void OnMouseDown()
    {
        if (SceneManager.GetActiveScene().name.Equals(Const.SMELLY_FOOT))
        {
            GetComponent<SpriteRenderer>().sprite = pipet;
        }
    }

    private void OnMouseUp()
    {
        if (SceneManager.GetActiveScene().name.Equals(Const.SMELLY_FOOT))
        {
            GetComponent<SpriteRenderer>().sprite = kapiSprite;
        }
    }
    /// <summary>
    /// Outside the smelly-foot scene, leaving any collider stops the current sound and sets
    /// canPlaySound back to true.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (!SceneManager.GetActiveScene().name.Equals(Const.SMELLY_FOOT))
        {
            SoundManager.instance.StopSound();
            SoundManager.instance.canPlaySound = true;
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping; names not listed fall to default and are ignored.
    /// Each case does the same steps for its nail: maybe play the sound, make the nail opaque,
    /// disable its collider in the smelly-foot scene, then on first contact reopen the sound flag,
    /// mark the nail and count it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        switch (col.name)
        {
            case "FirstNail":
                PlaySound();

                ChangeAlpha(col.gameObject, cleanSpeed);
                // ChangeAlpha has just set alpha to 1, so this test passes on the first contact
                // frame.
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!firstNailDone)
                    {
                        // Reopens the flag that PlaySound cleared, so the next nail can play the
                        // sound again.
                        SoundManager.instance.canPlaySound = true;
                        firstNailDone = true;
                        // The count is raised before CheckForEnd, so the tenth distinct nail
                        // starts the ending in that same frame.
                        count++;
                        CheckForEnd(count);

                    }
                }
                break;
            case "SecondNail":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!secondNailDone)
                    {
                        SoundManager.instance.canPlaySound = true;
                        secondNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "ThirdNail":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!thirdNailDone)
                    {
                        SoundManager.instance.canPlaySound = true;
                        thirdNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "FourthNail":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!fourthNailDone)
                    {
                        SoundManager.instance.canPlaySound = true;
                        fourthNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "FifthNail":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!fifthNailDone)
                    {
                        SoundManager.instance.canPlaySound = true;
                        fifthNailDone = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            // Second group of five; these count toward the same total of 10.
            case "FirstNail1":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!firstNailDone1)
                    {
                        SoundManager.instance.canPlaySound = true;
                        firstNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "SecondNail1":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!secondNailDone1)
                    {
                        SoundManager.instance.canPlaySound = true;
                        secondNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "ThirdNail1":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);

                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!thirdNailDone1)
                    {
                        SoundManager.instance.canPlaySound = true;
                        thirdNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "FourthNail1":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!fourthNailDone1)
                    {
                        SoundManager.instance.canPlaySound = true;
                        fourthNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            case "FifthNail1":
                PlaySound();
                ChangeAlpha(col.gameObject, cleanSpeed);
                if (col.gameObject.GetComponent<SpriteRenderer>().color.a >= 0.1f)
                {
                    SceneNameCheck(col.gameObject);
                    if (!fifthNailDone1)
                    {
                        SoundManager.instance.canPlaySound = true;
                        fifthNailDone1 = true;
                        count++;
                        CheckForEnd(count);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Keeps the nail's red, green and blue and sets alpha to 1, whatever value is passed.
    /// </summary>
    public void ChangeAlpha(GameObject nail, float value)
    {
        nail.GetComponent<SpriteRenderer>().color = new Color(nail.GetComponent<SpriteRenderer>().color.r,
            nail.GetComponent<SpriteRenderer>().color.g, nail.GetComponent<SpriteRenderer>().color.b, 1);
    }

    /// <summary>
    /// Acts only on exactly 10; because each flag blocks repeats, the ten cases can raise count no
    /// higher than 10.
    /// </summary>
    public void CheckForEnd(int count)
    {
        if (count == 10)
        {
            if (SceneManager.GetActiveScene().name.Equals(Const.SMELLY_FOOT))
            {
                // The smelly-foot scene fills only to 0.125 before revealing the next object.
                StartCoroutine(FillIt(0.125f));
                SmellyScene = true;
            }
            else
            {
                // Stores 0 under the end-effect key, then raises the unlocked level to 4 without
                // lowering a higher saved value: a saved 6 stays 6, a saved 2 becomes 4.
                PlayerPrefs.SetInt(Const.FISH_SPA_END_EFFECT_DISABLE, 0);
                if (PlayerPrefs.GetInt(Const.LEVEL_UNLOCKED) < 4)
                {
                    PlayerPrefs.SetInt(Const.LEVEL_UNLOCKED, 4);
                }
                StartCoroutine(FillIt(0.95f));
            }

        }
    }

    /// <summary>
    /// Each frame adds 0.02 to fillAmount while it is at most value. From 0 with value 0.95, about
    /// 48 frames give roughly 0.96, which reveals ActivateNext, snaps the fill to 1 and hides the
    /// image's parent; the loop then ends because 1 exceeds 0.95.
    /// </summary>
    private IEnumerator FillIt(float value)
    {
        while (NextLvlImg.GetComponent<Image>().fillAmount <= value)
        {
            yield return new WaitForEndOfFrame();
            NextLvlImg.GetComponent<Image>().fillAmount += 0.02f;
            // With value 0.125 from 0, the seventh step reaches about 0.14, the first at or above
            // the target.
            if (NextLvlImg.GetComponent<Image>().fillAmount >= value)
            {
                ActivateNext.SetActive(true);
                if (ActivateNext.GetComponent<Button>() != null) ActivateNext.GetComponent<Button>().interactable = true;

                if (SmellyScene)
                {
                    BlinkAnimation.instance.ActivateNextBlinkAnim(ActivateNext);
                    ActivateNext.GetComponent<BoxCollider2D>().enabled = true;
                    ActivateNext.transform.GetChild(0).GetComponent<CottonBudScript>().enabled = true;
                    // Deactivating this object also stops this coroutine, so the smelly-foot path
                    // ends here.
                    gameObject.SetActive(false);
                }
            }
            // Checked on every step for both targets; with 0.125 it is not reached, because the
            // object is deactivated first.
            if (NextLvlImg.GetComponent<Image>().fillAmount >= 0.95f)
            {
                NextLvlImg.GetComponent<Image>().fillAmount = 1;
                NextLvlImg.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plays sound 17 only in the smelly-foot scene and only while the flag is open, then closes
    /// it, so a continuous overlap plays it once until a nail is first finished.
    /// </summary>
    private void PlaySound()
    {
        if (SceneManager.GetActiveScene().name.Equals(Const.SMELLY_FOOT)
            && SoundManager.instance.canPlaySound)
        {
            SoundManager.instance.PlayOneShotSound(17);
            SoundManager.instance.canPlaySound = false;
        }
    }
    /// <summary>
    /// Disabling the nail's collider in the smelly-foot scene stops further trigger calls for that
    /// nail.
    /// </summary>
    private void SceneNameCheck(GameObject GO)
    {
        if (SceneManager.GetActiveScene().name.Equals(Const.SMELLY_FOOT))
        {
            GO.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
