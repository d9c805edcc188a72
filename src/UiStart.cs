/*
 * Controls the start screen. Start registers the cross-promotion button, shows the banner, resets
 * DESTROY_END_EFFECT and applies the saved music and sound settings to the toggle sprites and
 * managers. The menu buttons switch between the main Menu and the Info, HowToPlay, Licenses and
 * Exit panels. Update maps Escape either to opening the exit dialog or to BackButtonPress. The
 * play and gallery buttons record the route in LOADED_GALERY_PLAY before loading their scenes, and
 * UiGalery reads that flag when leaving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiStart : MonoBehaviour {

    public GameObject Menu;
    public GameObject Info;
    public GameObject Exit;
    public GameObject Licenses;
    public GameObject HowToPlay;

    public GameObject Particles;

    public GameObject MenuMenu;

    [Space]

    public GameObject MusicBtn;
    public GameObject SoundBtn;

    [Space]

    public Sprite MusicBtnOn;
    public Sprite MusicBtnOff;

    public Sprite SoundBtnOn;
    public Sprite SoundBtnOff;

    public Button CrossBtn;
    
    void Start ()
    {
        AdvertisementManager.instance.SetCrossPromoButton(CrossBtn);

        AdvertisementManager.instance.ShowAdMobBanner();

        PlayerPrefs.SetInt(Const.DESTROY_END_EFFECT, 0);

        // Music and sound default to on (1). The on state is written back before the music starts
        // so PlayLoopSound and the toggles, which read without a default, see 1.
        if (PlayerPrefs.GetInt(Const.MUSIC, 1) == 0)
        {
            MusicBtn.GetComponent<Image>().sprite = MusicBtnOff;
            MusicManager.instance.StopMusic();
        }
        else
        {
            MusicBtn.GetComponent<Image>().sprite = MusicBtnOn;
            PlayerPrefs.SetInt(Const.MUSIC, 1);
            MusicManager.instance.PlayLoopSound(0);
        }

        if (PlayerPrefs.GetInt(Const.SOUND, 1) == 0)
        {
            SoundBtn.GetComponent<Image>().sprite = SoundBtnOff;
            SoundManager.instance.StopSound();
        }
        else
        {
            SoundBtn.GetComponent<Image>().sprite = SoundBtnOn;
            PlayerPrefs.SetInt(Const.SOUND, 1);
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // With none of the four panels open, Escape opens the exit dialog. While any of them
            // is open, the exit dialog included, it closes them all and turns Particles back on.
            if (!Info.activeInHierarchy
                && !HowToPlay.activeInHierarchy
                && !Licenses.activeInHierarchy
                && !Exit.activeInHierarchy)
            {
                
                ExitButtonPress();
            }
            else
            {
                Particles.SetActive(true);
                BackButtonPress();

            }

        }


    }

    public void HowToPlayPress()
    {

        AdvertisementManager.instance.ShowAdMobBanner();

        SoundManager.instance.PlayOneShotSound(0);

        Menu.SetActive(false);

        HowToPlay.SetActive(true);

    }

    public void InfoButtonPress()
    {

        AdvertisementManager.instance.ShowAdMobBanner();

        SoundManager.instance.PlayOneShotSound(0);

        Menu.SetActive(false);

        Info.SetActive(true);

    }

    /// <summary>
    /// Unlike the other panel buttons, this leaves Menu active, so Licenses opens over it.
    /// </summary>
    public void LicensesButtonPres()
    {

        AdvertisementManager.instance.ShowAdMobBanner();

        SoundManager.instance.PlayOneShotSound(0);

        Licenses.SetActive(true);
    }

    public void ExitButtonPress()
    {

        AdvertisementManager.instance.ShowExitInterstitial();

        SoundManager.instance.PlayOneShotSound(0);

        Menu.SetActive(false);

        Exit.SetActive(true);


    }

    /// <summary>
    /// Confirming the exit dialog quits the application, and NoButtonPress restores the menu and
    /// particles.
    /// </summary>
    public void YesButtonPress()
    {

        Application.Quit();


    }

    public void NoButtonPress()
    {

        SoundManager.instance.PlayOneShotSound(0);

        Particles.SetActive(true);

        Menu.SetActive(true);

        Exit.SetActive(false);


    }

    /// <summary>
    /// Returns to the main menu from any panel by closing all four and enabling Menu and Particles.
    /// It also hides the banner.
    /// </summary>
    public void BackButtonPress()
    {

        AdvertisementManager.instance.HideAdMobBanner();

        SoundManager.instance.PlayOneShotSound(0);

        Particles.SetActive(true);

        Menu.SetActive(true);

        HowToPlay.SetActive(false);

        Info.SetActive(false);

        Licenses.SetActive(false);

        Exit.SetActive(false);
    }

    public void GalleryPress()
    {

        PlayerPrefs.SetInt(Const.LOADED_GALERY_PLAY, 1);

        SceneManager.LoadScene(Const.GALERY_SCENE);

    }

    public void PolicyPress()
    {
        Application.OpenURL("https://privacy.example/policy");
    }

    /// <summary>
    /// Toggles the MenuMenu panel, hiding the banner while it is open and showing it again when it
    /// closes.
    /// </summary>
    public void MenuPress()
    {
        if (MenuMenu.activeInHierarchy)
        {
            AdvertisementManager.instance.ShowAdMobBanner();
            MenuMenu.SetActive(false);
        }
        else
        {
            AdvertisementManager.instance.HideAdMobBanner();
            MenuMenu.SetActive(true);
        }
       

    }

    /// <summary>
    /// Starts a fresh run: NEW_GAME and LOADED_GALERY_PLAY go to 0, and the music fades before the
    /// level-select scene loads. ChooseLevelButtonPress loads the same scene without these resets
    /// or the fade.
    /// </summary>
    public void PlayButtonPress()
    {

        AdvertisementManager.instance.HideAdMobBanner();

        PlayerPrefs.SetInt(Const.NEW_GAME, 0);

        PlayerPrefs.SetInt(Const.LOADED_GALERY_PLAY, 0);

        StartCoroutine(MusicManager.instance.SoundFadeOut());

        SoundManager.instance.PlayOneShotSound(0);

        SceneManager.LoadScene(Const.CHOOSE_LVL);

    }

    public void ChooseLevelButtonPress()
    {

        SoundManager.instance.PlayOneShotSound(0);

        SceneManager.LoadScene(Const.CHOOSE_LVL);

    }

    /// <summary>
    /// Flips the saved music flag. A value of 1 becomes 0, stops the music and shows the off
    /// sprite. Any other value plays music and stores 1. The click sound plays in both branches.
    /// </summary>
    public void MusicButtonPress()
    {
        if (PlayerPrefs.GetInt(Const.MUSIC) == 1)
        {

            PlayerPrefs.SetInt(Const.MUSIC, 0);

            SoundManager.instance.PlayOneShotSound(0);

            MusicBtn.GetComponent<Image>().sprite = MusicBtnOff;
            MusicManager.instance.StopMusic();

        }
        else
        {
            MusicManager.instance.PlayMusic();
            SoundManager.instance.PlayOneShotSound(0);

            MusicBtn.GetComponent<Image>().sprite = MusicBtnOn;
            PlayerPrefs.SetInt(Const.MUSIC, 1);

        }

    }

    /// <summary>
    /// When sound goes off, the click plays before the flag is cleared, so the press itself is
    /// still heard. Turning sound on plays no click.
    /// </summary>
    public void SoundButtonPress()
    {
        if (PlayerPrefs.GetInt(Const.SOUND) == 1)
        {

            SoundManager.instance.PlayOneShotSound(0);

            PlayerPrefs.SetInt(Const.SOUND, 0);

            SoundBtn.GetComponent<Image>().sprite = SoundBtnOff;

        }
        else
        {
            PlayerPrefs.SetInt(Const.SOUND, 1);

            SoundBtn.GetComponent<Image>().sprite = SoundBtnOn;
        }
    }
}
