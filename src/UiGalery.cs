/*
 * Handles the gallery screen's menus. Start registers the cross-promotion button and shows the
 * banner, and Update maps Escape to closing the open panel. The back dialog returns to the start
 * scene when LOADED_GALERY_PLAY is set, which UiStart does when it opens the gallery. Otherwise it
 * goes to the preview scene with LOADED_GALERY set, so that scene uses its short delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UiGalery : MonoBehaviour {    

    public GameObject QuitMenu;
    public GameObject BackMenu;
    public GameObject BackButton;
    public GameObject PreviewPanel;

    public GameObject[] DestroyMeNot; 

    public Button CrossBtn;

    void Start ()
    {
        AdvertisementManager.instance.SetCrossPromoButton(CrossBtn);


        AdvertisementManager.instance.ShowAdMobBanner();

    }

    void Update()
    {
        // Escape only acts while the back button is visible. It closes the quit menu first, then
        // the back menu, then the preview, and with none open it opens the back menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (BackButton.activeInHierarchy)
            {
                if (QuitMenu.activeInHierarchy)
                {
                    QuitMenu.SetActive(false);
                }
                else if (BackMenu.activeInHierarchy)
                {
                    BackMenu.SetActive(false);
                }
                else if (PreviewPanel.activeInHierarchy)
                {
                    PreviewPanel.SetActive(false);
                }
                else
                {
                    BackMenu.SetActive(true);
                }
            }

        }


    }

    public void OnQuitButtnPress()
    {
        QuitMenu.SetActive(true);

        SoundManager.instance.PlayOneShotSound(0);
    }
    
    public void OnPreviewPress()
    {

        SoundManager.instance.PlayOneShotSound(0);
        PreviewPanel.SetActive(false);

    }

    public void OnBackPress()
    {

        SoundManager.instance.PlayOneShotSound(0);
        
        BackMenu.SetActive(true);


    }

    public void OnBackYesPress()
    {


        AdvertisementManager.instance.HideAdMobBanner();

        AdvertisementManager.instance.ShowGalleryExitInterstitial();

        SoundManager.instance.PlayOneShotSound(0);

        // UiStart.GalleryPress sets this to 1 and UiStart.PlayButtonPress resets it to 0, so a
        // nonzero value means the gallery was opened from the start screen.
        if (PlayerPrefs.GetInt(Const.LOADED_GALERY_PLAY)!=0)
        {
            SceneManager.LoadScene(Const.START_SCENE);
        }
        else
        {
            PlayerPrefs.SetInt(Const.LOADED_GALERY, 1);
            SceneManager.LoadScene(Const.PREVIEW_SCENE);
        }
        
        

    }

    public void OnBackNoPress()
    {

        SoundManager.instance.PlayOneShotSound(0);

        BackMenu.SetActive(false);

    }

    /// <summary>
    /// Quitting returns to the start scene after hiding the banner and showing the exit
    /// interstitial.
    /// </summary>
    public void OnQuitYesPress()
    {


        AdvertisementManager.instance.HideAdMobBanner();

        AdvertisementManager.instance.ShowGalleryExitInterstitial();

        SoundManager.instance.PlayOneShotSound(0);

        SceneManager.LoadScene(Const.START_SCENE);
     

    }

    public void OnQuitNoPress()
    {

        SoundManager.instance.PlayOneShotSound(0);

        QuitMenu.SetActive(false);

    }


}
