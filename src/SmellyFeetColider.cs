/*
 * Runs a foot-care sequence on a foot trigger. Dragged tools that enter or stay in it show, fade
 * or wipe sprite layers, and each finished step advances the NextLvlImg progress bar through
 * FillIt, which then enables the next tool's collider. Cream, Cream1 and Cream2 are timed by
 * WaitForAnim and the spray by SprayBeforeDeActivate, while powder and tissue build or wipe alpha
 * for as long as they stay inside. The DONE_WITH_TOOL key in PlayerPrefs is shared by every
 * instance: a finishing powder, tissue or spray step starts FillIt only if the key is already
 * nonzero, then sets it to 1, and FillIt resets it to 0 and re-enables all FeetColliders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SmellyFeetColider : MonoBehaviour
{

    /// <summary>
    /// Alpha added or removed on each OnTriggerStay2D call for powder and tissue; at 0.02, wiping
    /// CreamOnFoot2 from 1 down to 0.1 takes about 45 physics steps.
    /// </summary>
    public float cleaningSpeed;

    [Space]
    public GameObject MassageAnim;

    /// <summary>
    /// The five tools are handed to FillIt as the next step; a tool's BoxCollider2D is enabled and
    /// its blink animation started once the bar reaches that step's fill value.
    /// </summary>
    public GameObject FirstToolToActivate;
    public GameObject SecondToolToActivate;
    public GameObject ThirdToolToActivate;
    public GameObject FourthToolToActivate;
    public GameObject FifthToolToActivate;

    [Space]
    public GameObject[] CreamOnFeet;
    public GameObject[] CreamOnFeet1;
    public GameObject[] CreamOnFeet2;
    /// <summary>
    /// FillIt fades elements 0 and 1 of PowderOnFeet at the end of the sequence.
    /// </summary>
    public GameObject[] PowderOnFeet;
    public GameObject PowderOnFoot, SprayOnFeet, CreamOnFoot2;

    [Space]
    public GameObject[] SoapBubbles;
    public GameObject Next;

    [Space]
    public Image NextLvlImg;

    [Space]
    public GameObject[] FeetColliders;


    /// <summary>
    /// Lets the spray start its coroutine only once per instance, however often the spray
    /// re-enters.
    /// </summary>
    bool firstTime = true;

    void Start()
    {
        //reset the intfor each scene cuz we need it ot work when the player backs to the game
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        //if the player dragged the cream or powder 
        //then he dragged the  spray and got back to it 
        if (!col.gameObject.name.Equals("Gel") && !col.gameObject.tag.Equals("Cream") && !col.gameObject.name.Equals("Spray"))
        {
            // Any other object leaving stops the current loop and allows the next sound; Gel,
            // Cream-tagged objects and Spray are exempt, so the spray's loop keeps playing after
            // it leaves.
            SoundManager.instance.StopSound();
            SoundManager.instance.canPlaySound = true;

        }


    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Equals("Cream"))
        {
            SoundManager.instance.PlayOneShotSound(3);
            // The dragged cream is hidden at once; WaitForAnim then waits 6 seconds for the
            // massage before fading the cream and filling the bar to .375, which enables the first
            // tool.
            col.gameObject.SetActive(false);
            foreach (GameObject cream in CreamOnFeet)
            {
                cream.SetActive(true);
            }
            MassageAnim.SetActive(true);
            StartCoroutine(WaitForAnim(6, col.gameObject, .375f, FirstToolToActivate, CreamOnFeet));
        }
        else if (col.name.Equals("Spray"))
        {
            // canPlaySound keeps the loop from restarting on each re-entry, and OnTriggerExit2D
            // does not reset it for Spray.
            if (SoundManager.instance.canPlaySound == true)
            {
                SoundManager.instance.PlayLoopSound(7);
                SoundManager.instance.canPlaySound = false;
            }

            if (firstTime == true)
            {
                SprayOnFeet.SetActive(true);
                firstTime = false;
                // The collider's parent is passed so SprayBeforeDeActivate can later hide that
                // parent's first child.
                StartCoroutine(SprayBeforeDeActivate(6, col.transform.parent.gameObject));

            }
        }
        else if (col.name.Equals("Cream1"))
        {
            SoundManager.instance.PlayOneShotSound(3);
            col.gameObject.SetActive(false);
            foreach (GameObject cream in CreamOnFeet1)
            {
                cream.SetActive(true);
            }
            MassageAnim.SetActive(true);
            StartCoroutine(WaitForAnim(6, col.gameObject, .5f, SecondToolToActivate, CreamOnFeet1));
        }
        else if (col.name.Equals("Cream2"))
        {
            SoundManager.instance.PlayOneShotSound(3);
            col.gameObject.SetActive(false);
            foreach (GameObject cream in CreamOnFeet2)
            {
                cream.SetActive(true);
            }
            MassageAnim.SetActive(true);
            // A null array sends WaitForAnim into its CreamOnFeet2 branch, which leaves this cream
            // half visible at .45 alpha instead of removing it.
            StartCoroutine(WaitForAnim(6, col.gameObject, .625f, ThirdToolToActivate, null));
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.name.Equals("Powder"))
        {
            if (SoundManager.instance.canPlaySound)
            {
                SoundManager.instance.PlayLoopSound(10);
                SoundManager.instance.canPlaySound = false;
            }

            // Powder grows while the spray layer shrinks by the same amount on each physics step
            // the powder stays inside.
            PowderOnFoot.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, cleaningSpeed);
            SprayOnFeet.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, cleaningSpeed);

            if (PowderOnFoot.GetComponent<SpriteRenderer>().color.a >= .9f)
            {

                SoundManager.instance.canPlaySound = true;
                SprayOnFeet.SetActive(false);
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                // Only a completion that finds DONE_WITH_TOOL already nonzero starts FillIt; one
                // that finds it at 0 just sets it below and leaves the fill to a later completion.
                if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL) != 0)
                    StartCoroutine(FillIt(.97f, null, col.gameObject.transform.parent.gameObject));
                // Snapping to opaque white gives the finished powder the same look whatever
                // overshoot cleaningSpeed produced past .9.
                PowderOnFoot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

                PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);

            }
        }
        else if (col.name.Equals("Tissue"))
        {
            if (SoundManager.instance.canPlaySound)
            {
                SoundManager.instance.PlayLoopSound(4);
                SoundManager.instance.canPlaySound = false;
            }
            // Tissue wipes CreamOnFoot2 away, and reaching .1 alpha counts as clean.
            CreamOnFoot2.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, cleaningSpeed);
            if (CreamOnFoot2.GetComponent<SpriteRenderer>().color.a <= .1f)
            {
                CreamOnFoot2.SetActive(false);
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                SoundManager.instance.StopSound();
                SoundManager.instance.canPlaySound = true;
                if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL) != 0)
                    StartCoroutine(FillIt(.75f, FourthToolToActivate, col.gameObject));
                PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);

            }
        }
    }

    void ActivateCollider()
    {
        foreach (GameObject gameObj in FeetColliders)
        {
            gameObj.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Waits timer seconds for the massage, fades the cream, then after 2.5 more seconds fills the
    /// bar to fillAmount. With an array, elements 0 and 1 lose .01 alpha per frame until element 0
    /// is below .1, about 90 frames from full alpha, and are deactivated once at .2 or less.
    /// Without one, CreamOnFeet2 is faded only if active, down to .5, then pinned at .45.
    /// </summary>
    IEnumerator WaitForAnim(float timer, GameObject col, float fillAmount, GameObject NextoToActivate, GameObject[] CreamOnMyFeet)
    {

        yield return new WaitForSeconds(timer);

        if (CreamOnMyFeet != null)
        {
            while (CreamOnMyFeet[0].GetComponent<SpriteRenderer>().color.a >= .1f)
            {

                yield return new WaitForEndOfFrame();
                CreamOnMyFeet[0].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                CreamOnMyFeet[1].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                if (CreamOnMyFeet[0].GetComponent<SpriteRenderer>().color.a <= .2f)
                {
                    CreamOnMyFeet[0].SetActive(false);
                    CreamOnMyFeet[1].SetActive(false);
                }

            }
        }
        else if (CreamOnFeet2[0].gameObject.activeInHierarchy)
        {

            while (CreamOnFeet2[0].GetComponent<SpriteRenderer>().color.a > .5f)
            {
                yield return new WaitForEndOfFrame();
                CreamOnFeet2[0].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                CreamOnFeet2[1].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                if (CreamOnFeet2[0].GetComponent<SpriteRenderer>().color.a <= .5f)
                {
                    CreamOnFeet2[0].GetComponent<SpriteRenderer>().color = new Color(CreamOnFeet2[0].GetComponent<SpriteRenderer>().color.r, CreamOnFeet2[0].GetComponent<SpriteRenderer>().color.g, CreamOnFeet2[0].GetComponent<SpriteRenderer>().color.b, .45f);
                    CreamOnFeet2[1].GetComponent<SpriteRenderer>().color = new Color(CreamOnFeet2[1].GetComponent<SpriteRenderer>().color.r, CreamOnFeet2[1].GetComponent<SpriteRenderer>().color.g, CreamOnFeet2[1].GetComponent<SpriteRenderer>().color.b, .45f);

                }
            }
        }


        yield return new WaitForSeconds(2.5f);
        StartCoroutine(FillIt(fillAmount, NextoToActivate, col.gameObject));

    }

    /// <summary>
    /// Waits one second, fades SprayOnFeet in by .05 per frame (about 18 frames from zero) and pins
    /// it opaque, then after timer seconds ends this foot's spray step.
    /// </summary>
    IEnumerator SprayBeforeDeActivate(float timer, GameObject obj)
    {
        yield return new WaitForSeconds(1);


        while (SprayOnFeet.GetComponent<SpriteRenderer>().color.a < .9f)
        {
            yield return new WaitForEndOfFrame();
            SprayOnFeet.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.05f);
            if (SprayOnFeet.GetComponent<SpriteRenderer>().color.a >= .9f)
            {
                SprayOnFeet.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                break;
            }
        }

        yield return new WaitForSeconds(timer);
        // Disabling this trigger keeps the spray from restarting the step; a finish that finds the
        // flag nonzero fills the bar to .8, stops the spray loop and hides the spray's first
        // child.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        if (PlayerPrefs.GetInt(Const.DONE_WITH_TOOL) != 0)
        {

            StartCoroutine(FillIt(.8f, FifthToolToActivate, obj.gameObject));
            SoundManager.instance.StopSound();
            SoundManager.instance.canPlaySound = true;
            obj.transform.GetChild(0).gameObject.SetActive(false);

        }
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 1);
    }


    /// <summary>
    /// Hides ToDisable, then raises fillAmount by .01 per frame while it is at or below value, so
    /// it ends one step past it, e.g. a .5 target stops near .51. On reaching value it enables
    /// NextToactivate's collider and blink animation. Among the targets used here only .97 reaches
    /// .95, which fades the powder, unlocks level 3 and opens the Next button.
    /// </summary>
    IEnumerator FillIt(float value, GameObject NextToactivate, GameObject ToDisable)
    {
        ToDisable.gameObject.SetActive(false);

        while (NextLvlImg.fillAmount <= value)
        {
            yield return new WaitForEndOfFrame();
            NextLvlImg.fillAmount += .01f;

            if (NextLvlImg.fillAmount >= value && NextToactivate != null)
            {
                //this hardcoded for now because the powder has its collider outside the drag object
                if (NextToactivate.name.Equals("PowderHandle"))
                    NextToactivate.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                else NextToactivate.GetComponent<BoxCollider2D>().enabled = true;
                BlinkAnimation.instance.ActivateNextBlinkAnim(NextToactivate);
            }
            if (NextLvlImg.fillAmount >= .95f)
            {

                // The wait is on PowderOnFoot's alpha while the PowderOnFeet pair is faded by .01
                // per frame.
                while (PowderOnFoot.GetComponent<SpriteRenderer>().color.a > .1f)
                {
                    yield return new WaitForEndOfFrame();
                    PowderOnFeet[0].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                    PowderOnFeet[1].GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);


                }
                PowderOnFoot.SetActive(false);
                // Only raises the saved unlocked level, never lowers a higher one.
                if (PlayerPrefs.GetInt(Const.LEVEL_UNLOCKED) < 3)
                    PlayerPrefs.SetInt(Const.LEVEL_UNLOCKED, 3);

                // Setting 1 ends the outer loop, since 1 exceeds every value passed to FillIt
                // here.
                NextLvlImg.fillAmount = 1;
                Next.GetComponent<Button>().interactable = true;
                NextLvlImg.transform.parent.gameObject.SetActive(false);
            }

        }

        ActivateCollider();
        // Clearing the flag means the next completion on a foot only marks itself done until
        // another one follows.
        PlayerPrefs.SetInt(Const.DONE_WITH_TOOL, 0);
    }
}
