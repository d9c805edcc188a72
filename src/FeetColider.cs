/*
 * Lets a foot react to tools dragged over it, chosen by the touching object's name. Gel, on entry,
 * starts a massage animation and readies the water bubbles. Soap, sponge and shower, while
 * touching, change the alpha of the soap and dust overlays. The DONE_WITH_TOOL PlayerPrefs flag is
 * shared across feet: a foot's first finish only sets it, and a finish while it is set hides the
 * tool and starts FillIt1. FillIt1 fills the progress image to that step's mark, re-enables every
 * foot's collider and points the blink at the next tool, giving the order soap, sponge, shower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeetColider : MonoBehaviour
{
    public GameObject MassageAnim;
    public GameObject NextLvl;
    public GameObject ActivateNext;

    [Space]
    public GameObject[] GelOnFoot;

    [Space]
    public Image NextLevelImg;

    [Space]
    public GameObject[] WaterBubbles;
    [Space]
    public GameObject SoapOnFoot;
    public GameObject DustFoot;

    [Space]
    public float cleaningSpeed;
    [Space]
    public GameObject FirstToActivate;
    public GameObject SecondToActivate;
    public GameObject ThirdToActivate;
    [Space]
    public GameObject ShowerPos;

    [Space]

    public GameObject ShowerEffect;
    [Space]
    public GameObject soapBubble;
    public GameObject soapFoam;
    public GameObject spongeBubbles;

    [Space]
    public GameObject[] Feet;












    //==========private stuff==========

    GameObject Deactivate;



    /// <summary>
    /// The shower's starting position, read in Start so the shower's parent can be moved back
    /// there.
    /// </summary>
    Vector3 ShowerVect;



    private void Start()
    {

        // PlayerPrefs persist between sessions, so the shared flag is cleared when the scene
        // starts.
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);
        ShowerVect = ShowerPos.transform.position;

    }


    void OnTriggerExit2D(Collider2D col)
    {
        // Checks the tool that left rather than itself, so the gel and shower keep their sounds
        // going.
        if (!col.gameObject.name.Equals("Gel") && !col.gameObject.name.Equals("Shower"))
        {
            SoundManager.instance.StopSound();
            SoundManager.instance.canPlaySound = true;
        }

    }


    bool showerCheck;
    /// <summary>
    /// Guards SpawnBubble. It is true when no spawn is pending, so foam appears at most once per
    /// 0.15 s.
    /// </summary>
    bool spawnBubble = true;
    void OnTriggerStay2D(Collider2D col)
    {
        switch (col.gameObject.name)
        {
            #region Soap
            case "Soap":
                
                if (spawnBubble)
                {
                    StartCoroutine(SpawnBubble(col.gameObject, soapFoam));
                }
                if (SoundManager.instance.canPlaySound)
                {
                    SoundManager.instance.PlayLoopSound(1);
                    SoundManager.instance.canPlaySound = false;
                }
                // Each step the dust loses cleaningSpeed + 0.02 while the soap gains
                // cleaningSpeed. At 0.01, the soap needs 40 steps to reach 0.4, by which time the
                // dust has lost 1.2 of alpha.
                DustFoot.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, cleaningSpeed + .02f);
                SoapOnFoot.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, cleaningSpeed);

                if (SoapOnFoot.GetComponent<SpriteRenderer>().color.a >= .4f)
                {

                    // Turning off this foot's collider ends its part until FillIt1 turns every
                    // foot back on for the next tool.
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    SoundManager.instance.StopSound();
                    SoundManager.instance.canPlaySound = true;
                    SoapOnFoot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, .4f);


                    // A finish while the flag is set hides the soap, fills the bar to 0.17 and
                    // blinks FirstToActivate.
                    if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL, 0) != 0)
                    {
                        col.gameObject.SetActive(false);
                        StartCoroutine(FillIt1(.17f, FirstToActivate));
                    }
                    PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);

                }
                break;
            #endregion

            #region Sponge
            case "Sponge":
                
                if (spawnBubble)
                {
                    StartCoroutine(SpawnBubble(col.gameObject, spongeBubbles));
                }
                if (SoundManager.instance.canPlaySound)
                {
                    SoundManager.instance.PlayLoopSound(16);
                    SoundManager.instance.canPlaySound = false;
                }
                SoapOnFoot.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, cleaningSpeed);

                // The sponge builds the soap layer from 0.4 up to 0.9, then snaps it to opaque. A
                // finish while the flag is set fills the bar to 0.24 and blinks SecondToActivate.
                if (SoapOnFoot.GetComponent<SpriteRenderer>().color.a >= .9f)
                {

                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    SoundManager.instance.StopSound();
                    SoundManager.instance.canPlaySound = true;
                    SoapOnFoot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

                    if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL, 0) != 0)
                    {
                        col.gameObject.SetActive(false);
                        StartCoroutine(FillIt1(.24f, SecondToActivate));
                    }
                    PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);

                }
                break;
            #endregion
            
                #region Shower
            case "Shower":

                // showerCheck and the 0.5 bound keep the shower from acting on this foot once the
                // rinse step has been filled.
                if (!showerCheck && NextLevelImg.fillAmount < .5f)
                {
                    if (SoundManager.instance.canPlaySound)
                    {
                        SoundManager.instance.PlayLoopSound(2);
                        SoundManager.instance.canPlaySound = false;
                    }
                    SoapOnFoot.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, cleaningSpeed);

                    if (SoapOnFoot.GetComponent<SpriteRenderer>().color.a <= .2f)
                    {
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        SoapOnFoot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        SoapOnFoot.SetActive(false);
                        // The shower's parent returns to its start position each time a foot is
                        // rinsed.
                        col.gameObject.transform.parent.gameObject.transform.position=ShowerVect;

                        if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL, 0) != 0)
                        {
                            showerCheck = true;
                            ShowerEffect.SetActive(false);
                            SoundManager.instance.StopSound();
                            SoundManager.instance.canPlaySound = true;
                            col.gameObject.transform.parent.gameObject.SetActive(false);


                            // Third step: fill the bar to 0.5 and blink ThirdToActivate.
                            StartCoroutine(FillIt1(.5f, ThirdToActivate));
                        }
                        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);

                    }

                }

                break;
                #endregion
        }

    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Equals("Gel"))
        {
            if (SoundManager.instance.canPlaySound)
            {
                // This one-shot sound is gated on canPlaySound but does not clear it.
                SoundManager.instance.PlayOneShotSound(3);
            }
            GelOnFoot[0].SetActive(true);
            GelOnFoot[1].SetActive(true);
            col.gameObject.SetActive(false);
            MassageAnim.SetActive(true);
            // Six seconds for the massage animation before WiatForAnim goes on.
            StartCoroutine(WiatForAnim(6f));
            foreach (GameObject go in WaterBubbles)
            {
                // The bubbles are reset to transparent with colliders on, but they get the
                // WaterBubble tag only after WiatForAnim's wait.
                go.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                go.GetComponent<BoxCollider2D>().enabled = true;


            }
            // Runs alongside WiatForAnim: this coroutine fills the bar to 0.6 while the other
            // fades the gel.
            StartCoroutine(FillIt(.6f));

        }
    }

    /// <summary>
    /// Sets every object in the array inactive; a null array throws.
    /// </summary>
    public void ForEachDeactivate(GameObject[] myObjects)
    {
        foreach (GameObject g in myObjects)
        {
            g.SetActive(false);
        }
    }
    public void ForEachActivate(GameObject[] myObjects)
    {
        foreach (GameObject g in myObjects)
        {
            g.SetActive(true);
        }
    }

    /// <summary>
    /// Every foot must have a BoxCollider2D, or this throws.
    /// </summary>
    public void EnableColidersOnFeet()
    {
        foreach (GameObject g in Feet)
        {
            g.GetComponent<BoxCollider2D>().enabled = true;
        }
    }



    IEnumerator WiatForAnim(float timer)
    {
        yield return new WaitForSeconds(timer);

        // CleaningTool checks the WaterBubble tag before the shower or towel acts on a bubble.
        foreach (GameObject go in WaterBubbles)
        { go.tag = "WaterBubble"; }
        // Fades both gel layers by 0.01 per frame, tested on the first layer only. From alpha 1,
        // that takes about 90 frames.
        while (GelOnFoot[0].GetComponent<SpriteRenderer>().color.a > .1)
        {
            yield return new WaitForEndOfFrame();

            GelOnFoot[0].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, .01f);
            GelOnFoot[1].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, .01f);
            if (GelOnFoot[0].GetComponent<SpriteRenderer>().color.a <= .1)
            {
                GelOnFoot[0].SetActive(false);
                GelOnFoot[1].SetActive(false);
            }
        }
        // Waits a further 4 s before the next tool is shown, enabled and made to blink.
        yield return new WaitForSeconds(4);
        BlinkAnimation.instance.ActivateNextBlinkAnim(ActivateNext);
        ActivateNext.GetComponent<BoxCollider2D>().enabled = true;
        ActivateNext.SetActive(true);
        // Clearing the flag means the shower's first finished bubble only sets it.
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);



    }

    IEnumerator FillIt(float value)
    {
        // Adds 0.01 per frame. From 0.5, the bar passes 0.6 after about 11 frames.
        while (NextLevelImg.fillAmount <= value)
        {
            yield return new WaitForEndOfFrame();
            NextLevelImg.fillAmount = NextLevelImg.fillAmount + .01f;

        }
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);
    }

    IEnumerator FillIt1(float value, GameObject ActivateNext)
    {
        // Re-arms the shared sound flag and every foot's collider before filling, so the next tool
        // works on both feet.
        SoundManager.instance.canPlaySound = true;
        EnableColidersOnFeet();
        while (NextLevelImg.fillAmount <= value)
        {

            yield return new WaitForEndOfFrame();
            NextLevelImg.fillAmount = NextLevelImg.fillAmount + .01f;

        }
        // The loop exits only once fillAmount is above value, so this hand-over follows each
        // completed fill.
        if (NextLevelImg.fillAmount >= value)
        {
            BlinkAnimation.instance.ActivateNextBlinkAnim(ActivateNext);
            ActivateNext.GetComponent<BoxCollider2D>().enabled = true;

        }

        if (Deactivate != null)
        {
            Deactivate.SetActive(false);
            Deactivate.transform.position = ShowerVect;
        }

        // Clearing the flag means the next tool's first finished foot only sets it again.
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);
    }

    IEnumerator SpawnBubble(GameObject myGameObject, GameObject bubble)
    {
        // Cleared before the wait and set after it, so no second spawn can start during the 0.15
        // s.
        spawnBubble = false;
        yield return new WaitForSeconds(.15f);
        // The foam is placed at the tool's current position, parented under soapBubble.
        Instantiate(bubble, myGameObject.transform.position, Quaternion.identity,soapBubble.transform);
        spawnBubble = true;

    }
}
