// The start: does the engine's part for the first scene and the start menu. It sets the build list
// and the product settings, creates the objects that those scenes hold and joins them as the scenes
// do, runs the splash until the start button shows, clicks it, runs the start menu for a few frames
// and prints the host log.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static readonly string[] BuildList = {
		"SplashScene", "StartScene", "ChooseLevelScene", "FootWashScene", "SmellyFootScene", "PedicureScene",
		"FishSpaScene", "EssentialOilsScene", "FootMassageScene", "FootDecorationScene", "FootPreviewScene", "GaleryScene"
	};

	/// <summary>Resets the host and sets the product settings, the build list and the two scenes' builders.</summary>
	public static void Setup () {
		Host.Reset ();
		Host.SetProduct ("Foot Game", "com.example.foot.game", "Example Game Studio");
		Host.BuildList (BuildList);
		Host.Builder (BuildList [0], FirstScene);
		Host.Builder (Const.START_SCENE, StartScene);
	}

	public static GameObject Obj (string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent);
		go.SetActive (active);
		return go;
	}

	/// <summary>A button with its Image, its click wired to one method.</summary>
	public static Button Btn (string name, Transform parent, Action click, bool active = true) {
		GameObject go = Obj (name, parent, active);
		go.AddComponent<Image> ();
		Button button = go.AddComponent<Button> ();
		if (click != null)
			button.onClick.AddListener (click);
		return button;
	}

	/// <summary>Blank placeholder clips, named prefix0, prefix1, ...</summary>
	public static AudioClip[] Clips (string prefix, int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips [i] = new AudioClip { name = prefix + i };
		return clips;
	}

	public static void FirstScene () {
		GameObject ads = Obj ("AdvertisementManager");
		AdvertisementManager manager = ads.AddComponent<AdvertisementManager> ();
		manager.AdMobBannerID = "admob-banner";
		manager.AdMobInterstitialID_1 = "admob-interstitial-1";
		manager.AdMobInterstitialID_2 = "admob-interstitial-2";
		manager.AdMobInterstitialID_3 = "admob-interstitial-3";
		manager.AdMobRewardedVideoID_1 = "admob-rewarded-1";
		manager.FacebookInterstitialID_1 = "facebook-interstitial-1";
		manager.FacebookInterstitialID_2 = "facebook-interstitial-2";
		manager.FacebookInterstitialID_3 = "facebook-interstitial-3";
		manager.heyzapPublisherID = "heyzap-publisher";
		manager.dropboxURL = "https://ads.example/cross-promotion.json";
		manager.backupDropboxURL = "https://backup.example/cross-promotion.json";
		manager.imageFade = Obj ("AdOverlay", ads.transform).AddComponent<Image> ();
		manager.textLoading = Obj ("AdLoadingText", ads.transform).AddComponent<Text> ();

		GameObject music = Obj ("MusicManager");
		AudioSource musicSource = music.AddComponent<AudioSource> ();
		MusicManager musicManager = music.AddComponent<MusicManager> ();
		musicManager.musicClips = Clips ("theme", 1);
		musicSource.clip = musicManager.musicClips [0];
		musicSource.loop = true;

		GameObject sound = Obj ("SoundManager");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ().soundClips = Clips ("sound", 21);

		LocalNotification notification = Obj ("LocalNotification").AddComponent<LocalNotification> ();
		notification.gameName = "Foot Game";
		notification.descriptionText = "Your feet miss their care. Come back and pamper them!";

		GameObject splash = Obj ("Splash");
		SimpleHideSplash hideSplash = splash.AddComponent<SimpleHideSplash> ();
		hideSplash.overlay = Obj ("SplashOverlay", splash.transform).AddComponent<Image> ();
		hideSplash.loading = Obj ("Loading", splash.transform, false);
		hideSplash.startButton = Btn ("StartButton", splash.transform, hideSplash.OnStartButtonClicked, false).gameObject;
	}

	public static void StartScene () {
		GameObject canvas = Obj ("StartCanvas");
		Transform t = canvas.transform;
		UiStart ui = canvas.AddComponent<UiStart> ();
		ui.Menu = Obj ("Menu", t);
		ui.Info = Obj ("Info", t, false);
		ui.Exit = Obj ("Exit", t, false);
		ui.Licenses = Obj ("Licenses", t, false);
		ui.HowToPlay = Obj ("HowToPlay", t, false);
		ui.Particles = Obj ("Particles", t);
		ui.MenuMenu = Obj ("MenuMenu", t, false);
		ui.MusicBtnOn = new Sprite { name = "music on" };
		ui.MusicBtnOff = new Sprite { name = "music off" };
		ui.SoundBtnOn = new Sprite { name = "sound on" };
		ui.SoundBtnOff = new Sprite { name = "sound off" };
		ui.MusicBtn = Btn ("MusicButton", t, ui.MusicButtonPress).gameObject;
		ui.SoundBtn = Btn ("SoundButton", t, ui.SoundButtonPress).gameObject;
		ui.CrossBtn = Btn ("CrossPromotionButton", t, null);
		Btn ("MenuButton", t, ui.MenuPress);

		Btn ("PlayButton", ui.Menu.transform, ui.PlayButtonPress);
		Btn ("HowToPlayButton", ui.Menu.transform, ui.HowToPlayPress);
		Btn ("InfoButton", ui.Menu.transform, ui.InfoButtonPress);
		Btn ("GalleryButton", ui.Menu.transform, ui.GalleryPress);
		Btn ("HowToPlayBackButton", ui.HowToPlay.transform, ui.BackButtonPress);
		Btn ("InfoBackButton", ui.Info.transform, ui.BackButtonPress);
		Btn ("LicensesBackButton", ui.Licenses.transform, ui.BackButtonPress);
		Btn ("YesButton", ui.Exit.transform, ui.YesButtonPress);
		Btn ("NoButton", ui.Exit.transform, ui.NoButtonPress);

		RateMe rate = Obj ("RateMe", t).AddComponent<RateMe> ();
		Btn ("LicensesButton", ui.MenuMenu.transform, ui.LicensesButtonPres);
		Btn ("PolicyButton", ui.MenuMenu.transform, ui.PolicyPress);
		Btn ("RateButton", ui.MenuMenu.transform, rate.OnButton_Rate);
		Btn ("MoreAppsButton", ui.MenuMenu.transform, rate.OnButton_MoreApps);
		Btn ("ShareButton", ui.MenuMenu.transform, rate.OnButton_Share);
	}
}

public static class Program {
	public static void Main () {
		Scenes.Setup ();
		Host.Load (Scenes.BuildList [0]);
		Host.Until (() => Host.Find ("StartButton").activeSelf, 10);
		Console.WriteLine ("Splash: loading shown, then the start button at " + Time.time + " s");
		Host.Click (Host.Find ("StartButton").GetComponent<Button> ());
		Host.Frames (30);
		foreach (string line in Host.Log)
			Console.WriteLine (line);
	}
}
