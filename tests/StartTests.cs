/*
 * Drives the start flow through the GameTest host: the splash and loading sequence, the start
 * menu's panels, exit dialog and scene exits, and the music and sound toggles. Each test calls
 * Boot first, advances simulated time with Host.Seconds, Host.Frame or Host.Until, and then checks
 * objects by name, PlayerPrefs values, the active scene and the lines in Host.Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void SplashFadesShowsLoadingThenStartButtonThatRunsTheEntranceChain () {
		Boot ();
		CanvasRenderer overlay = Find ("SplashOverlay").GetComponent<Image> ().canvasRenderer;
		// The splash overlay is fully faded out at 2.4 s. Until then waits at most one more second
		// for Loading, which appears near 3 s with the overlay's alpha back at 1.
		Host.Seconds (2.4f);
		Assert.Equal (0f, overlay.GetAlpha ());
		Assert.True (Host.Until (() => Find ("Loading").activeSelf, 1));
		Assert.InRange (Time.time, 2.98f, 3.06f);
		Assert.Equal (1f, overlay.GetAlpha ());
		// The start button comes about three seconds after Loading, near 6 s, and Loading is
		// hidden by then.
		Assert.True (Host.Until (() => Find ("StartButton").activeSelf, 4));
		Assert.InRange (Time.time, 5.98f, 6.06f);
		Assert.False (Find ("Loading").activeSelf);

		// With an interstitial filled for the first provider, the click shows it, and StartScene
		// (build index 1) is active one frame later.
		Host.Fill ("AdMob");
		Click ("StartButton");
		Host.Frame ();
		Assert.True (Logged ("AdMob show admob-interstitial-1"));
		Assert.Equal ("StartScene", Scene ());
		Assert.Equal (1, UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void StartMenuOpensAndClosesPanelsExitsAndLeaves () {
		Boot ();
		// The value 3 set here must read 0 once the start scene has opened.
		PlayerPrefs.SetInt (Const.DESTROY_END_EFFECT, 3);
		Open (Const.START_SCENE);
		Assert.False (Find ("CrossPromotionButton").activeSelf);
		Assert.Equal ("AdMob banner show", Banner ());
		Assert.Equal (0, Pref (Const.DESTROY_END_EFFECT));

		Click ("HowToPlayButton");
		Assert.True (Find ("HowToPlay").activeSelf);
		Assert.False (Find ("Menu").activeSelf);
		Click ("HowToPlayBackButton");
		Assert.False (Find ("HowToPlay").activeSelf);
		Assert.True (Find ("Menu").activeSelf);
		// The banner stays hidden after leaving How To Play and while the inner menu is open;
		// closing that menu shows it again.
		Assert.Equal ("AdMob banner hide", Banner ());

		Click ("InfoButton");
		Assert.True (Find ("Info").activeSelf);
		Key ();
		Assert.False (Find ("Info").activeSelf);

		Click ("MenuButton");
		Assert.True (Find ("MenuMenu").activeSelf);
		Assert.Equal ("AdMob banner hide", Banner ());
		Click ("LicensesButton");
		Assert.True (Find ("Licenses").activeSelf);
		Key ();
		Assert.False (Find ("Licenses").activeSelf);
		Click ("PolicyButton");
		Assert.Equal ("OpenURL https://privacy.example/policy", Host.Log.Last ());
		Click ("MenuButton");
		Assert.False (Find ("MenuMenu").activeSelf);
		Assert.Equal ("AdMob banner show", Banner ());

		// Key on the main menu opens the Exit dialog and shows an interstitial. Yes logs Quit, and
		// a second Key closes the dialog again, as the pair of Key calls below checks.
		Host.Fill ("Heyzap");
		Key ();
		Assert.True (Find ("Exit").activeSelf);
		Assert.True (Logged ("Heyzap show interstitial"));
		Click ("NoButton");
		Assert.False (Find ("Exit").activeSelf);
		Assert.True (Find ("Menu").activeSelf);
		Key ();
		Click ("YesButton");
		Assert.Equal ("Quit", Host.Log.Last ());
		Click ("NoButton");
		Key ();
		Key ();
		Assert.False (Find ("Exit").activeSelf);
		Assert.True (Find ("Menu").activeSelf);

		// Gallery sets LOADED_GALERY_PLAY to 1, and Play clears it along with NEW_GAME; each scene
		// change is checked only after a Host.Frame.
		Click ("GalleryButton");
		Host.Frame ();
		Assert.Equal (1, Pref (Const.LOADED_GALERY_PLAY));
		Assert.Equal (Const.GALERY_SCENE, Scene ());

		Open (Const.START_SCENE);
		PlayerPrefs.SetInt (Const.NEW_GAME, 1);
		Click ("PlayButton");
		Assert.Equal ("AdMob banner hide", Banner ());
		Assert.Equal ("PlayOneShot sound0", Host.Log.Last ());
		Assert.Equal (0, Pref (Const.NEW_GAME));
		Assert.Equal (0, Pref (Const.LOADED_GALERY_PLAY));
		Host.Frame ();
		Assert.Equal (Const.CHOOSE_LVL, Scene ());
	}

	[Fact]
	public void MusicAndSoundStartOnAndToggle () {
		Boot ();
		Open (Const.START_SCENE);
		AudioSource music = Find ("MusicManager").GetComponent<AudioSource> ();
		UiStart ui = Find ("StartCanvas").GetComponent<UiStart> ();
		Assert.Same (ui.MusicBtnOn, Find ("MusicButton").GetComponent<Image> ().sprite);
		Assert.Same (ui.SoundBtnOn, Find ("SoundButton").GetComponent<Image> ().sprite);
		Assert.True (music.isPlaying);
		Assert.Equal ("theme0", music.clip.name);
		Host.Frames (10);
		Assert.InRange (music.volume, 0.05f, 0.2f);

		Click ("MusicButton");
		Assert.False (music.isPlaying);
		Assert.Equal (0, Pref (Const.MUSIC));
		Assert.Same (ui.MusicBtnOff, Find ("MusicButton").GetComponent<Image> ().sprite);
		Click ("MusicButton");
		Assert.True (music.isPlaying);
		Assert.Equal (1, Pref (Const.MUSIC));
		Assert.Same (ui.MusicBtnOn, Find ("MusicButton").GetComponent<Image> ().sprite);

		Click ("SoundButton");
		Assert.Equal (0, Pref (Const.SOUND));
		Assert.Same (ui.SoundBtnOff, Find ("SoundButton").GetComponent<Image> ().sprite);
		// Log lines are counted first, so only the lines written by the Info click are searched.
		// While sound is off that click plays nothing; once sound is back on, the next click plays
		// sound0.
		int lines = Host.Log.Count;
		Click ("InfoButton");
		Assert.DoesNotContain (Host.Log.Skip (lines), l => l.StartsWith ("PlayOneShot"));
		Click ("SoundButton");
		Assert.Equal (1, Pref (Const.SOUND));
		Assert.Same (ui.SoundBtnOn, Find ("SoundButton").GetComponent<Image> ().sprite);
		Click ("InfoBackButton");
		Assert.Equal ("PlayOneShot sound0", Host.Log.Last ());
	}
}
