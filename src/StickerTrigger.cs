/*
 * Applies a dragged sticker to a foot. When this object's trigger meets a collider tagged
 * FeetSticker, that object takes this sprite, and the saved COLOR_RING_NECK index is stored under
 * its name. The sticker then clears itself and returns to where the drag began, and the Top bar
 * fills to its next step of 0.3, 0.6 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StickerTrigger : MonoBehaviour {

    public GameObject StickerIcon;
    public GameObject Top;
    public GameObject Bot;
    public GameObject Next;
    Vector3 StartPos;

    /// <summary>
    /// Each applied sticker moves the fill one step: a fill of 0.1 targets 0.3, and a fill of 0.45
    /// targets 0.6.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag.Equals("FeetSticker"))
        {
            PlayerPrefs.SetInt(Const.FOOT_STICKER + col.gameObject.name, PlayerPrefs.GetInt(Const.COLOR_RING_NECK));
            col.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            Resetor();

            StickerIcon.SetActive(true);
            if (Top.GetComponent<Image>().fillAmount < 0.3f)
            {
             
                StartCoroutine(FillIt(0.3f));
            }
            else if (Top.GetComponent<Image>().fillAmount < 0.6f)
            {

                StartCoroutine(FillIt(0.6f));
            }
            else if (Top.GetComponent<Image>().fillAmount < 1f)
            {

                StartCoroutine(FillIt(1f));
            }
        }

       
    }
    /// <summary>
    /// Records the position at mouse press so Resetor can put the object back there.
    /// </summary>
    private void OnMouseDown()
    {
        StartPos = transform.position;
    }

    void Resetor()
    {
      
        GetComponent<SpriteRenderer>().sprite = null;
        // With the collider off, this sticker cannot trigger again.
        GetComponent<BoxCollider2D>().enabled = false;
        transform.position = StartPos;
    }

    /// <summary>
    /// Adds 0.02 at each end of frame until the target is reached. Once the fill reaches 0.9, Top
    /// and Bot hide and Next becomes interactable, which happens only on the step toward 1.
    /// </summary>
    IEnumerator FillIt(float value)
    {

        while (Top.GetComponent<Image>().fillAmount < value)
        {
            yield return new WaitForEndOfFrame();
            Top.GetComponent<Image>().fillAmount += 0.02f;
            
            if (Top.GetComponent<Image>().fillAmount >= 0.9f)
            {
                yield return new WaitForEndOfFrame();
                Top.SetActive(false);
                Bot.SetActive(false);
                Next.GetComponent<Button>().interactable = true;
            }
        }
      
    }

}
