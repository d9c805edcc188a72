/*
 * Recolors this object when a collider named Nail enters it, using the color index saved under
 * NAIL_COLOR, which KeperOfColors cycles. It then saves that index under a key made from
 * NAIL_COLOR plus this object's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NailColorChange : MonoBehaviour
{
    public Color[] NailColors;
    private Vector3 ColorVec;
    private Vector3 NailVec;


    private void OnTriggerEnter2D(Collider2D col)
    {
        int nailChoosenColor = PlayerPrefs.GetInt(Const.NAIL_COLOR);
        if (col.name.Equals("Nail"))
        {
            ColorVec = new Vector3(NailColors[nailChoosenColor].r, NailColors[nailChoosenColor].g, NailColors[nailChoosenColor].b);
            NailVec = new Vector3(gameObject.GetComponent<SpriteRenderer>().color.r, gameObject.GetComponent<SpriteRenderer>().color.g, gameObject.GetComponent<SpriteRenderer>().color.b);
            // Compares only red, green and blue, so a difference in alpha alone causes no write.
            if (ColorVec != NailVec)
            {
                gameObject.GetComponent<SpriteRenderer>().color = NailColors[PlayerPrefs.GetInt(Const.NAIL_COLOR)];
                PlayerPrefs.SetInt(Const.NAIL_COLOR + gameObject.name, PlayerPrefs.GetInt(Const.NAIL_COLOR));
            }
        }
    }
}
