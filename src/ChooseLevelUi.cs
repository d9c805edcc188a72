/*
 * Drives the level-select screen. On start it shows the banner ad, clears the fish-spa back-effect
 * flag, fades the music and enables one level button for each level in the saved unlocked count.
 * Each Lv method runs only while lvlLoading is set. It clears the flag, blocks taps on the level
 * images, swaps the banner for an interstitial and starts ParticleSpawner with that level's scene
 * name, effects and delay. ParticleSpawner starts an asynchronous scene load held back from
 * activation, spawns the effects, waits, then lets the scene switch. After a level or gallery
 * choice, later taps and Escape do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChooseLevelUi : MonoBehaviour {

    /// <summary>
    /// Level buttons in unlock order. Start makes the first N interactable, where N is the saved
    /// unlocked count, so a count of 3 enables indices 0 to 2.
    /// </summary>
    public GameObject[] Levels;

    /// <summary>
    /// Effect objects spawned by ParticleSpawner, one array per Lv method. Each element is
    /// instantiated at its own local position and rotation.
    /// </summary>
    [Space]

    public GameObject[] Level1Effect;
    [Space]

    public GameObject[] Level2Effect;

    [Space]

    public GameObject[] Level3Effect;
    [Space]

    public GameObject[] Level4Effect;
    [Space]

    public GameObject[] Level5Effect;
    [Space]

    public GameObject[] Level6Effect;
    [Space]

    public GameObject[] Level7Effect;

    /// <summary>
    /// Images whose raycastTarget is switched off once a level is chosen, so they stop receiving
    /// taps while the effect plays.
    /// </summary>
    public Image[] levelsButtons;

    /// <summary>
    /// True while the screen still accepts a choice. Start sets it, and each Lv method and
    /// GalleryPress clear it. It gates every button handler here and the Escape key.
    /// </summary>
    bool lvlLoading;

    /// <summary>
    /// Load started by ParticleSpawner and held with allowSceneActivation false until its delay
    /// ends.
    /// </summary>
    AsyncOperation asyncLoad;


    void Start ()
    {


        AdvertisementManager.instance.ShowAdMobBanner();

        PlayerPrefs.SetInt(Const.FISH_SPA_BACK_EFFECT, 0);

        lvlLoading = true;

        StartCoroutine(MusicManager.instance.SoundFadeOut());

        // GetInt defaults to 1, so with no saved value only the first level button is enabled.
        for (int i = 0; i < PlayerPrefs.GetInt(Const.LEVEL_UNLOCKED,1); i++)
        {
            Levels[i].GetComponent<Button>().interactable = true;
        }



    }

    void Update()
    {
        // Escape acts as the back button only while no level or gallery choice has been made.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(lvlLoading)
              BackButtonpress();
        }
    }

    public void BackButtonpress()
    {
        if(lvlLoading)
        {
            SoundManager.instance.PlayOneShotSound(0);
            SceneManager.LoadScene(Const.START_SCENE);

        }
       


    }


    private void DisableRayCastButtons()
    {

        for (int i = 0; i < levelsButtons.Length; i++)
        {
            levelsButtons[i].raycastTarget = false;
        }
    }

    /// <summary>
    /// Level 1 also sets NEW_GAME to 1 and passes a 5 second delay, where the other levels pass 7.
    /// </summary>
    public void Lv1()
    {
        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            // Cleared before the coroutine starts, so a second tap during the effect delay fails
            // the guard above.
            lvlLoading = false;

            PlayerPrefs.SetInt(Const.NEW_GAME, 1);

            StartCoroutine(ParticleSpawner(Const.FOOT_WASH, Level1Effect, 5));

        }
        
    }
    
    public void Lv2()
    {

        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            lvlLoading = false;

            StartCoroutine(ParticleSpawner(Const.SMELLY_FOOT, Level2Effect, 7));

        }
        
    }
    public void Lv3()
    {

        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            lvlLoading = false;
            StartCoroutine(ParticleSpawner(Const.PEDICURE, Level3Effect, 7));

        }
      
    }
    
    public void Lv4()
    {

        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            lvlLoading = false;

            // Level 4 resets both end-effect flags to 0, while Lv5 sets DESTROY_END_EFFECT to 1.
            StartCoroutine(ParticleSpawner(Const.FISH_SPA, Level4Effect, 7));

            PlayerPrefs.SetInt(Const.FISH_SPA_END_EFFECT_DISABLE, 0);

            PlayerPrefs.SetInt(Const.DESTROY_END_EFFECT, 0);

        }
        
    }
    
    public void Lv5()
    {

        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            lvlLoading = false;


            StartCoroutine(ParticleSpawner(Const.ESSENTITAL_OILS, Level5Effect, 7));

            PlayerPrefs.SetInt(Const.DESTROY_END_EFFECT, 1);

        }
        
    }
    public void Lv6()
    {

        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            lvlLoading = false;

            StartCoroutine(ParticleSpawner(Const.FOOT_MASSAGE, Level6Effect, 7));

        }
        
    }

    public void Lv7()
    {

        if (lvlLoading)
        {
            DisableRayCastButtons();

            AdvertisementManager.instance.HideAdMobBanner();

            AdvertisementManager.instance.ShowChooseLevelInterstitial();

            lvlLoading = false;

            StartCoroutine(ParticleSpawner(Const.FOOT_DECORATION, Level7Effect, 7));

        }
      
    }

    /// <summary>
    /// Sets LOADED_GALERY to 1 before loading the gallery. FootPreviewStartUp reads this flag to
    /// pick its shorter delay.
    /// </summary>
    public void GalleryPress()
    {

        if (lvlLoading)
        {

            lvlLoading = false;

            PlayerPrefs.SetInt(Const.LOADED_GALERY, 1);

            SoundManager.instance.PlayOneShotSound(0);
           
            SceneManager.LoadScene(Const.GALERY_SCENE);


        }
    }


    /// <summary>
    /// Runs the transition for one level: lvl is the scene name, theParticle the effects to spawn
    /// and timer the seconds to wait before activation. The load is requested first so it can
    /// progress while the effects play.
    /// </summary>
    IEnumerator ParticleSpawner(string lvl, GameObject[] theParticle, float timer)
    {

        SoundManager.instance.PlayOneShotSound(0);

        // The load starts only when the scene's build index plus one is below the build scene
        // count. Otherwise asyncLoad keeps its earlier value, and the final line uses it.
        if (SceneManager.GetSceneByName(lvl).buildIndex + 1 < SceneManager.sceneCountInBuildSettings)
        {
            asyncLoad = SceneManager.LoadSceneAsync(lvl);

            // Keeps the loaded scene from replacing this one until the last line of the coroutine
            // sets the flag to true.
            asyncLoad.allowSceneActivation = false;
        }

        for (int i = 0; i < theParticle.Length; i++)
        { 
            GameObject par = Instantiate(theParticle[i], theParticle[i].transform.localPosition, theParticle[i].transform.localRotation);
            par.SetActive(true);

            if (par.GetComponent<Animator>() != null)
            {
                // Objects tagged Whirpool get the StartEffect trigger and survive the scene change
                // through DontDestroyOnLoad. Other animated effects get Down and go away with this
                // scene. Objects without an Animator are only activated.
                if(par.tag.Equals("Whirpool"))
                {
                    par.GetComponent<Animator>().SetTrigger("StartEffect");
                    DontDestroyOnLoad(par);
                }
                else
                {
                    par.GetComponent<Animator>().SetTrigger("Down");
                }
                
            }

            
        }

        
        // With timer 7 the effects play for seven seconds of scaled time before the scene
        // switches.
        yield return new WaitForSeconds(timer);

        asyncLoad.allowSceneActivation = true;

    }

}
