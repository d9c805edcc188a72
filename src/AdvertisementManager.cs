/*
 * Persistent singleton that shows full-screen ads by falling back from one ad network to the next,
 * and drives a cross-promotion button from an Android plugin. Start preloads three AdMob and three
 * Audience Network interstitials, a hidden AdMob banner, Heyzap and the cross-promotion plugin.
 * Each interstitial slot is disposed and re-requested when its ad closes, so the slot is refilled.
 * The public Show*Interstitial methods try AdMob, then Audience Network, then Heyzap, then cross
 * promotion, and stop at the first that reports a ready ad. A shown ad first raises a loading
 * overlay with FadeIn, and close callbacks or scene loads fade it back out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using AudienceNetwork;

public class AdvertisementManager : MonoBehaviour {

	/// <summary>
	/// Set in Start, so it is null until this component's Start has run; other scripts reach the
	/// public methods through it.
	/// </summary>
	public static AdvertisementManager instance;

	/// <summary>
	/// Each numbered AdMob slot pairs with the Audience Network slot of the same number, and each
	/// pair serves one public show method: 1 entrance, 2 choose level, 3 gallery exit.
	/// </summary>
	private GoogleMobileAds.Api.InterstitialAd adMob_Interstitial_1;
	private GoogleMobileAds.Api.InterstitialAd adMob_Interstitial_2;
	private GoogleMobileAds.Api.InterstitialAd adMob_Interstitial_3;
	private RewardBasedVideoAd adMob_RewardedVideo_1;
	private BannerView adMob_Banner;

	private AudienceNetwork.InterstitialAd facebook_Interstitial_1;
	private AudienceNetwork.InterstitialAd facebook_Interstitial_2;
	private AudienceNetwork.InterstitialAd facebook_Interstitial_3;

	[Header ("Banner ID")]
	public string AdMobBannerID;

	[Header ("Interstitials ID")]
	[Header ("AdMob")]
	public string AdMobInterstitialID_1;
	public string AdMobInterstitialID_2;
	public string AdMobInterstitialID_3;
	public string AdMobRewardedVideoID_1;

	[Header ("Facebook")]
	public string FacebookInterstitialID_1;
	public string FacebookInterstitialID_2;
	public string FacebookInterstitialID_3;

	/// <summary>
	/// Set by the AdMob rewarded callback when the user earns a reward.
	/// </summary>
	private bool shouldRewardUser;

	[Header ("Heyzap")]

	public string heyzapPublisherID;

	[Header ("CrossPromotion")]

	public string dropboxURL;
	public string backupDropboxURL;

	[HideInInspector]
	public bool isAdsTime;

	/// <summary>
	/// Set by each Audience Network load callback and cleared on Show, so a slot counts as ready
	/// only between a load and its first showing.
	/// </summary>
	private bool isFacebookInterstitial_1_Loaded = false;
	private bool isFacebookInterstitial_2_Loaded = false;
	private bool isFacebookInterstitial_3_Loaded = false;

	private Button buttonCrossPromotion;

	/// <summary>
	/// RewardBasedVideoAd.Instance is one shared object, so its handlers are attached on the first
	/// request only; each reload must not attach them again.
	/// </summary>
	private bool AdMobRewardBasedEventHandlersSet = false;

	[Space]
	public Image imageFade;
	public Text textLoading;

	/// <summary>
	/// Count reported by the Android plugin; it stays 0 until DelayLoad finds ads, and while it is
	/// 0 ShowCrossPromotion does nothing.
	/// </summary>
	int numberOfAds;


	private AndroidJavaClass crossInterstitialAd = null;
	private AndroidJavaObject currentActivity = null;
	private AndroidJavaClass buttonImageDictionaryClass = null;

	Texture2D texture = null;
	Sprite sprite = null;

	/// <summary>
	/// Holds AdClass entries in plugin index order; StartAnimation cycles through them.
	/// </summary>
	ArrayList adList;

	/// <summary>
	/// Ad currently shown on the cross-promotion button; its id is what a click opens.
	/// </summary>
	AdClass currentAd;

	/// <summary>
	/// Pairs a plugin ad id with the sprite decoded from that ad's button image.
	/// </summary>
	public class AdClass {
		public long adID;
		public Sprite sprite;

		public AdClass (long _adID, Sprite _sprite) {
			adID = _adID;
			sprite = _sprite;
		}
	}

	void Start () {

		instance = this;

		// Keeps this object across scene loads, so loaded ads, the overlay and running coroutines
		// survive scene changes.
		DontDestroyOnLoad (gameObject);

		// A duration of 0 hides the overlay at once; FadeIn later raises it just as instantly.
		imageFade.CrossFadeAlpha (0f, 0, true);
		textLoading.CrossFadeAlpha (0f, 0, true);

		// Every network is requested up front, so an ad may already be ready by the first show
		// call.
		RequestAdmobInterstitial_1 ();
		RequestAdmobInterstitial_2 ();
		RequestAdmobInterstitial_3 ();
		RequestAdMobBanner ();

		RequestFacebookInterstitial_1 ();
		RequestFacebookInterstitial_2 ();
		RequestFacebookInterstitial_3 ();

		InitializeHeyzap ();
		InitializeCrossPromotion ();
	}

	public void Reward () {
	}

	void OnEnable () {
		// OnEnable runs before Start, so the scene-load hook is in place from the first frame.
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable () {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	/// <summary>
	/// Every scene load except the choose-level scene fades the overlay out right away, clearing an
	/// overlay raised before a scene change.
	/// </summary>
	void OnLevelFinishedLoading (Scene scene, LoadSceneMode mode) {
		if (!SceneManager.GetActiveScene ().name.Equals (Const.CHOOSE_LVL)) {
			FadeOut ();
		}
	}

	#region --------------------------AdMob--------------------------

	/// <summary>
	/// Builds a new slot-1 interstitial and starts loading it; IsLoaded stays false until the load
	/// finishes, so an early show call falls through to the next network.
	/// </summary>
	private void RequestAdmobInterstitial_1 () {
		adMob_Interstitial_1 = new GoogleMobileAds.Api.InterstitialAd (AdMobInterstitialID_1);

		AdRequest request = new AdRequest.Builder ().Build ();

		adMob_Interstitial_1.LoadAd (request);

		adMob_Interstitial_1.OnAdClosed += AdMob_Insterstitial_1_OnAdClosed;
	}

	/// <summary>
	/// The return value tells the caller whether an ad was shown, and that decides whether the next
	/// network is tried.
	/// </summary>
	private bool ShowAdmobInterstitial_1 () {
		if (adMob_Interstitial_1.IsLoaded ()) {
			FadeIn ();
			adMob_Interstitial_1.Show ();
			return true;
		} else {

			return false;
		}
	}

	private void DestroyAdmobInterstitial_1 () {
		if (adMob_Interstitial_1 != null) {
			adMob_Interstitial_1.Destroy ();
		}
	}

	/// <summary>
	/// Fades out, releases the shown ad, then requests a new one, so slot 1 is refilled for the
	/// next show.
	/// </summary>
	private void AdMob_Insterstitial_1_OnAdClosed (object sender, EventArgs e) {
		FadeOut (true);
		DestroyAdmobInterstitial_1 ();
		RequestAdmobInterstitial_1 ();
	}

	private void RequestAdmobInterstitial_2 () {
		adMob_Interstitial_2 = new GoogleMobileAds.Api.InterstitialAd (AdMobInterstitialID_2);

		AdRequest request = new AdRequest.Builder ().Build ();

		adMob_Interstitial_2.LoadAd (request);

		adMob_Interstitial_2.OnAdClosed += AdMob_Insterstitial_2_OnAdClosed;
	}

	private bool ShowAdmobInterstitial_2 () {
		if (adMob_Interstitial_2.IsLoaded ()) {
			FadeIn ();
			adMob_Interstitial_2.Show ();
			return true;
		} else {

			return false;

		}
	}

	private void DestroyAdmobInterstitial_2 () {
		if (adMob_Interstitial_2 != null) {
			adMob_Interstitial_2.Destroy ();
		}
	}

	private void AdMob_Insterstitial_2_OnAdClosed (object sender, EventArgs e) {
		FadeOut (true);
		DestroyAdmobInterstitial_2 ();
		RequestAdmobInterstitial_2 ();
	}

	private void RequestAdmobInterstitial_3 () {
		adMob_Interstitial_3 = new GoogleMobileAds.Api.InterstitialAd (AdMobInterstitialID_3);

		AdRequest request = new AdRequest.Builder ().Build ();

		adMob_Interstitial_3.LoadAd (request);

		adMob_Interstitial_3.OnAdClosed += AdMob_Insterstitial_3_OnAdClosed;
	}

	private bool ShowAdmobInterstitial_3 () {
		if (adMob_Interstitial_3.IsLoaded ()) {
			FadeIn ();
			adMob_Interstitial_3.Show ();
			return true;
		} else {

			return false;

		}
	}

	private void DestroyAdmobInterstitial_3 () {
		if (adMob_Interstitial_3 != null) {
			adMob_Interstitial_3.Destroy ();
		}
	}

	private void AdMob_Insterstitial_3_OnAdClosed (object sender, EventArgs e) {
		FadeOut (true);
		DestroyAdmobInterstitial_3 ();
		RequestAdmobInterstitial_3 ();
	}

	/// <summary>
	/// The banner loads and is hidden straight away, so it appears only when ShowAdMobBanner is
	/// called.
	/// </summary>
	private void RequestAdMobBanner () {
		// Create a smart banner at the bottom of the screen.
		adMob_Banner = new BannerView (AdMobBannerID, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder ().Build ();

		// Load the banner with the request.
		adMob_Banner.LoadAd (request);

		// Hide the ad
		adMob_Banner.Hide ();

		// Called when an ad request has successfully loaded.
		adMob_Banner.OnAdLoaded += AdMob_Banner_OnAdLoaded;

		// Called when an ad request failed to load.
		adMob_Banner.OnAdFailedToLoad += AdMob_Banner_OnAdFailedToLoad;
	}

	private void AdMob_Banner_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e) {
	}

	private void AdMob_Banner_OnAdLoaded (object sender, EventArgs e) {
	}

	public void ShowAdMobBanner () {
		// The null check covers calls made before Start has created the banner.
		if (adMob_Banner != null) {
			adMob_Banner.Show ();
		}
	}

	public void HideAdMobBanner () {
		if (adMob_Banner != null) {
			adMob_Banner.Hide ();
		}
	}

	private void RequestAdMobReward_1 () {
		adMob_RewardedVideo_1 = RewardBasedVideoAd.Instance;

		RequestAdmobReward_1 ();
	}

	private void RequestAdmobReward_1 () {
		AdRequest request = new AdRequest.Builder ().Build ();

		adMob_RewardedVideo_1.LoadAd (request, AdMobRewardedVideoID_1);

		if (!AdMobRewardBasedEventHandlersSet) {
			adMob_RewardedVideo_1.OnAdRewarded += AdMob_RewardedVideo_1_OnAdRewarded;
			adMob_RewardedVideo_1.OnAdClosed += AdMob_RewardedVideo_1_OnAdClosed;
			AdMobRewardBasedEventHandlersSet = true;
		}
	}

	/// <summary>
	/// Reloads after every close, so the next rewarded video is fetched whether or not a reward was
	/// earned.
	/// </summary>
	private void AdMob_RewardedVideo_1_OnAdClosed (object sender, EventArgs e) {
		RequestAdmobReward_1 ();
	}

	void AdMob_RewardedVideo_1_OnAdRewarded (object sender, GoogleMobileAds.Api.Reward e) {
		shouldRewardUser = true;

	}

	/// <summary>
	/// Unlike the interstitials, this raises no overlay.
	/// </summary>
	private bool ShowAdmobRewardedVideo_1 () {
		if (adMob_RewardedVideo_1.IsLoaded ()) {
			adMob_RewardedVideo_1.Show ();
			return true;
		} else {

			return false;
		}
	}


	#endregion

	#region --------------------------Facebook--------------------------

	/// <summary>
	/// Each call makes a new slot-1 Audience Network object, registers it on this GameObject and
	/// sets both delegates before LoadAd, so the load callback is in place before loading begins.
	/// </summary>
	private void RequestFacebookInterstitial_1 () {
		facebook_Interstitial_1 = new AudienceNetwork.InterstitialAd (FacebookInterstitialID_1);

		// Register OnLoad delegate
		facebook_Interstitial_1.Register (gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		facebook_Interstitial_1.interstitialAdDidLoad = delegate () {
			isFacebookInterstitial_1_Loaded = true;
		};

		facebook_Interstitial_1.interstitialAdDidClose = delegate () {
			FadeOut (true);
			DestroyFacebookInterstitial_1 ();
			RequestFacebookInterstitial_1 ();
		};

		// Initiate the request to load the ad.
		facebook_Interstitial_1.LoadAd ();
	}

	/// <summary>
	/// The flag is cleared right after Show, so a second call before the replacement loads returns
	/// false and the caller moves on to the next network.
	/// </summary>
	private bool ShowFacebookInterstitial_1 () {
		if (isFacebookInterstitial_1_Loaded) {
			Debug.Log ("TOMI Facebook 1 je prikazao reklamu");
			FadeIn ();
			facebook_Interstitial_1.Show ();
			isFacebookInterstitial_1_Loaded = false;

			return true;
		} else {
			return false;
		}
	}

	private void DestroyFacebookInterstitial_1 () {
		if (facebook_Interstitial_1 != null) {
			facebook_Interstitial_1.Dispose ();
		}
	}

	private void RequestFacebookInterstitial_2 () {
		facebook_Interstitial_2 = new AudienceNetwork.InterstitialAd (FacebookInterstitialID_2);

		// Register OnLoad delegate
		facebook_Interstitial_2.Register (gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		facebook_Interstitial_2.interstitialAdDidLoad = delegate () {
			isFacebookInterstitial_2_Loaded = true;
		};

		facebook_Interstitial_2.interstitialAdDidClose = delegate () {
			FadeOut (true);
			DestroyFacebookInterstitial_2 ();
			RequestFacebookInterstitial_2 ();
		};

		// Initiate the request to load the ad.
		facebook_Interstitial_2.LoadAd ();
	}

	private bool ShowFacebookInterstitial_2 () {
		if (isFacebookInterstitial_2_Loaded) {
			Debug.Log ("TOMI Facebook 2 je prikazao reklamu");
			FadeIn ();
			facebook_Interstitial_2.Show ();
			isFacebookInterstitial_2_Loaded = false;

			return true;
		} else {
			return false;
		}
	}

	private void DestroyFacebookInterstitial_2 () {
		if (facebook_Interstitial_2 != null) {
			facebook_Interstitial_2.Dispose ();
		}
	}

	private void RequestFacebookInterstitial_3 () {
		facebook_Interstitial_3 = new AudienceNetwork.InterstitialAd (FacebookInterstitialID_3);

		// Register OnLoad delegate
		facebook_Interstitial_3.Register (gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		facebook_Interstitial_3.interstitialAdDidLoad = delegate () {
			isFacebookInterstitial_3_Loaded = true;
		};

		facebook_Interstitial_3.interstitialAdDidClose = delegate () {
			FadeOut (true);
			DestroyFacebookInterstitial_3 ();
			RequestFacebookInterstitial_3 ();
		};

		// Initiate the request to load the ad.
		facebook_Interstitial_3.LoadAd ();
	}

	private bool ShowFacebookInterstitial_3 () {
		if (isFacebookInterstitial_3_Loaded) {
			Debug.Log ("TOMI Facebook 3 je prikazao reklamu");
			FadeIn ();
			facebook_Interstitial_3.Show ();
			isFacebookInterstitial_3_Loaded = false;

			return true;
		} else {
			return false;
		}
	}

	private void DestroyFacebookInterstitial_3 () {
		if (facebook_Interstitial_3 != null) {
			facebook_Interstitial_3.Dispose ();
		}
	}

	#endregion

	#region --------------------------Heyzap--------------------------

	private void InitializeHeyzap () {
		// Starts Heyzap with no options; the rewarded listener calls Reward only on the complete
		// result, and Fetch preloads a rewarded ad.
		Heyzap.HeyzapAds.Start (heyzapPublisherID, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

		Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
			if (adState.Equals ("incentivized_result_complete")) {
				Debug.Log ("Heyzap - Tomas gave you a reward, be grateful");
				Reward ();
			}
			if (adState.Equals ("incentivized_result_incomplete")) {
				Debug.Log ("Heyzap - Tomas DID NOT gave you a reward, shut up");
			}
		};
		Heyzap.HZIncentivizedAd.SetDisplayListener (listener);
		Heyzap.HZIncentivizedAd.Fetch ();

		// SET Interstitial Callback Listener
		Heyzap.HZInterstitialAd.AdDisplayListener listener2 = delegate (string adState, string adTag) {
			if (adState.Equals ("hide")) {
				FadeOut (true);
			}
		};
		Heyzap.HZInterstitialAd.SetDisplayListener (listener2);
	}

	private bool ShowHeyzapInterstitial () {

		if (Heyzap.HZInterstitialAd.IsAvailable ()) {
			FadeIn ();
			Heyzap.HZInterstitialAd.Show ();
			return true;
		} else {

			return false;

		}
	}

	private bool ShowHeyzapRewardedVideo () {
		if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
			Heyzap.HZIncentivizedAd.Show ();
			return true;
		} else {

			return false;

		}
	}

	#endregion


	/// <summary>
	/// Takes the current Android activity from UnityPlayer and passes it with both URLs to the
	/// plugin's init, then starts polling for ads; these AndroidJavaClass calls need an Android
	/// player.
	/// </summary>
	private void InitializeCrossPromotion () {
		adList = new ArrayList ();
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		crossInterstitialAd = new AndroidJavaClass ("com.CrossPromotionUnity.ads.initialisation.CrossInterstitialAd");

		crossInterstitialAd.CallStatic ("init", currentActivity, dropboxURL,backupDropboxURL);

		StartCoroutine (DelayLoad ());
	}

	/// <summary>
	/// Waits 5 s, then polls the plugin once a second until it reports at least one ad.
	/// </summary>
	IEnumerator DelayLoad () {

		yield return new WaitForSeconds(5);

		while (true) {
			buttonImageDictionaryClass = new AndroidJavaClass ("com.CrossPromotionUnity.ads.button_dictionary.ButtonImageDictionary");
			buttonImageDictionaryClass.CallStatic ("init");
			numberOfAds = buttonImageDictionaryClass.CallStatic<int> ("getSize");
			if (numberOfAds > 0) {
				for (int i = 0; i < numberOfAds; i++) {
					// For each index, fetches that ad's button image bytes and its id.
					byte[] bytes = buttonImageDictionaryClass.CallStatic<byte[]> ("getAdsButtonImage", i);
					long adId = buttonImageDictionaryClass.CallStatic<long> ("getAdsID", i);
					yield return new WaitForEndOfFrame ();
					// LoadImage resizes the 128x128 placeholder to the decoded image, so the
					// sprite rect uses the image's real width and height.
					texture = new Texture2D (128, 128, TextureFormat.RGBA32, false);
					texture.LoadImage (bytes);
					// A Vector2.zero pivot puts the sprite's pivot at its bottom-left corner.
					sprite = Sprite.Create (texture, new Rect (0,0, texture.width, texture.height), Vector2.zero);
					AdClass newAd = new AdClass (adId, sprite);
					adList.Add (newAd);
				}
				// The button animation starts once, after all sprites are built, and break ends
				// the polling loop.
				StartCoroutine (StartAnimation ());
				break;
			} else {
				yield return new WaitForSeconds(1);
			}
		}
	}

	/// <summary>
	/// Every 3 s, if a button has been given, shakes it, shows it and swaps in the next ad's
	/// sprite. With numberOfAds 3, count runs 0, 1, 2; at 3 the check resets it, so the fourth tick
	/// shows ad 0 again.
	/// </summary>
	IEnumerator StartAnimation () {
		int count = 0;
		while (true) {
			// SetCrossPromoButton may supply the button later, so a null button only skips that
			// tick.
			if (buttonCrossPromotion != null) {
				iTween.ShakeScale (buttonCrossPromotion.gameObject,new Vector3(0.1f, 0.1f,0f), 0.5f);

				if (count > numberOfAds - 1) {
					count = 0;
				}

				buttonCrossPromotion.gameObject.SetActive (true);
				currentAd = (AdClass)adList [count++];
				buttonCrossPromotion.image.sprite = currentAd.sprite;
			}
			yield return new WaitForSeconds (3);
		}
	}

	/// <summary>
	/// Removing the old listeners first keeps repeated calls from stacking click handlers. The
	/// button stays hidden until StartAnimation shows it with currentAd already set.
	/// </summary>
	public void SetCrossPromoButton (Button _buttonCrossPromo) {
		buttonCrossPromotion = _buttonCrossPromo;
		buttonCrossPromotion.onClick.RemoveAllListeners ();
		buttonCrossPromotion.onClick.AddListener (() => {
			OnButton_ShowCrossPromotionAd ();
		});
		buttonCrossPromotion.gameObject.SetActive (false);
	}

	/// <summary>
	/// currentAd is set at this point, because the button becomes visible only after StartAnimation
	/// has assigned it.
	/// </summary>
	public void OnButton_ShowCrossPromotionAd () {
		FadeIn ();
		crossInterstitialAd.CallStatic ("showCrossAd", currentActivity, currentAd.adID);
		FadeOut (true);
	}

	/// <summary>
	/// Passes -1 instead of a specific ad id; after the plugin call, FadeOut(true) clears the
	/// overlay 0.3 s later.
	/// </summary>
	public void ShowCrossPromotion () {
		if (numberOfAds > 0) {
			FadeIn ();
			crossInterstitialAd.CallStatic ("showCrossAd", currentActivity, -1L);
			FadeOut (true);
		}
	}

	/// <summary>
	/// A duration of 0 makes the overlay and the loading text visible immediately.
	/// </summary>
	private void FadeIn () {
		imageFade.CrossFadeAlpha (0.9f, 0, true);
		textLoading.CrossFadeAlpha (1f, 0, true);
	}

	private void FadeOut () {
		imageFade.CrossFadeAlpha (0f, 1.55f, true);
		textLoading.CrossFadeAlpha (0f, 1f, true);
	}

	/// <summary>
	/// Unlike FadeOut(), this overload skips the choose-level scene and begins the fade 0.3 s later
	/// through FadeOutCoroutine.
	/// </summary>
	private void FadeOut (bool delay) {
		if (!SceneManager.GetActiveScene ().name.Equals (Const.CHOOSE_LVL)) {
			StartCoroutine (FadeOutCoroutine ());
		}
	}

	IEnumerator FadeOutCoroutine () {
		yield return new WaitForSeconds (0.3f);
		imageFade.CrossFadeAlpha (0f, 1.55f, true);
		textLoading.CrossFadeAlpha (0f, 1f, true);
	}


    /// <summary>
    /// Tries slot 1 through AdMob, Audience Network, Heyzap, then cross promotion; the empty
    /// branches only stop the chain at the first network that shows an ad.
    /// </summary>
    public void ShowEntranceInterstitial() {
        if (ShowAdmobInterstitial_1()){

        }else {
            if (ShowFacebookInterstitial_1()) {
                
            }
            else if (ShowHeyzapInterstitial()){
                
            }else {

                ShowCrossPromotion();
            }
        }
    }

    public void ShowChooseLevelInterstitial() {
        if (ShowAdmobInterstitial_2()){

        }else {
            if (ShowFacebookInterstitial_2()) {

            }
            else if (ShowHeyzapInterstitial()) {

            }else {
                ShowCrossPromotion();
            }
        }
    }

    public void ShowGalleryExitInterstitial() {
        if (ShowAdmobInterstitial_3())
        {

        }
        else {
            
            if (ShowFacebookInterstitial_3())
            {

            }
            else if (ShowHeyzapInterstitial())
            {

            }else {
                ShowCrossPromotion();
            }
        }
    }

    /// <summary>
    /// Skips AdMob and Audience Network and tries only Heyzap, then cross promotion.
    /// </summary>
    public void ShowExitInterstitial()
    {
        if (ShowHeyzapInterstitial())
        {
            
        }else {
            ShowCrossPromotion();
        }
    }

}
