/*
 * Drives the level select and the pedicure scene's bottom buttons through a simulated host. Each
 * test boots the game and opens a scene with a builder that creates the scene's objects in code.
 * It then clicks buttons, presses the escape key or advances simulated time. Finally it checks the
 * loaded scene, saved preferences, the ad banner and the call log. The checks look objects up by
 * name, so the builders must use the same names the tests later pass to Find and Click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest {
	/// <summary>The level select as its scene holds it: seven level buttons, each with a whirlpool and a plain effect.</summary>
	static void LevelSelect () {
		GameObject canvas = Scenes.Obj ("ChooseLevelCanvas");
		ChooseLevelUi ui = canvas.AddComponent<ChooseLevelUi> ();
		// The array follows Level1 to Level7, so button i + 1 invokes the i-th press method.
		System.Action[] presses = { ui.Lv1, ui.Lv2, ui.Lv3, ui.Lv4, ui.Lv5, ui.Lv6, ui.Lv7 };
		ui.Levels = new GameObject[7];
		ui.levelsButtons = new Image[7];
		for (int i = 0; i < 7; i++) {
			Button level = Scenes.Btn ("Level" + (i + 1), canvas.transform, presses [i]);
			// Every button starts non-interactable, so the interactable pattern the first test
			// checks can only come from the UI's own unlock logic.
			level.interactable = false;
			ui.Levels [i] = level.gameObject;
			ui.levelsButtons [i] = level.image;
			// Both effects start inactive. The test later finds them as "Whirpool1(Clone)" and
			// "Bubbles1(Clone)", so what it sees are copies made from these objects.
			GameObject[] effects = { Scenes.Obj ("Whirpool" + (i + 1), null, false), Scenes.Obj ("Bubbles" + (i + 1), null, false) };
			// Only the whirlpool carries this tag. After the scene change, the first test expects
			// the whirlpool copy to still exist and the bubbles copy to be gone.
			effects [0].tag = "Whirpool";
			foreach (GameObject effect in effects)
				effect.AddComponent<Animator> ();
			// The per-level effect fields are looked up as Level1Effect to Level7Effect. If a
			// field is renamed, GetField returns null and SetValue throws a
			// NullReferenceException.
			typeof(ChooseLevelUi).GetField ("Level" + (i + 1) + "Effect").SetValue (ui, effects);
		}
		Scenes.Btn ("BackButton", canvas.transform, ui.BackButtonpress);
		Scenes.Btn ("GalleryButton", canvas.transform, ui.GalleryPress);
	}

	static void OpenLevelSelect () {
		Open (Const.CHOOSE_LVL, LevelSelect);
	}

	[Fact]
	public void UnlockedLevelsOpenTheirSceneAfterTheirEffects () {
		Boot ();
		AudioSource music = Find ("MusicManager").GetComponent<AudioSource> ();
		// Volume starts at 1 so the test can show that opening the level select lowers it.
		music.volume = 1;
		PlayerPrefs.SetInt (Const.LEVEL_UNLOCKED, 3);
		// This flag is set to 1 beforehand so the test can show that opening the scene resets it
		// to 0.
		PlayerPrefs.SetInt (Const.FISH_SPA_BACK_EFFECT, 1);
		OpenLevelSelect ();
		Assert.Equal ("AdMob banner show", Banner ());
		Assert.Equal (0, Pref (Const.FISH_SPA_BACK_EFFECT));
		Assert.True (music.volume < 1);
		// With LEVEL_UNLOCKED at 3, exactly the first three of the seven buttons become
		// interactable.
		Assert.Equal (new [] { true, true, true, false, false, false, false }, Enumerable.Range (1, 7).Select (i => Find ("Level" + i).GetComponent<Button> ().interactable));

		Host.Fill ("AdMob");
		Click ("Level1");
		// After one click, none of the seven buttons takes raycasts, so the Level2 click below
		// starts no second whirlpool.
		Assert.All (Enumerable.Range (1, 7), i => Assert.False (Find ("Level" + i).GetComponent<Image> ().raycastTarget));
		Assert.Equal ("AdMob banner hide", Banner ());
		Assert.True (Logged ("AdMob show admob-interstitial-2"));
		Assert.Equal (1, Pref (Const.NEW_GAME));
		GameObject whirlpool = Find ("Whirpool1(Clone)"), bubbles = Find ("Bubbles1(Clone)");
		Assert.True (whirlpool.activeSelf);
		Assert.Equal (new [] { "StartEffect" }, Host.Triggers (whirlpool.GetComponent<Animator> ()));
		Assert.Equal (new [] { "Down" }, Host.Triggers (bubbles.GetComponent<Animator> ()));

		Click ("Level2");
		Assert.Null (Find ("Whirpool2(Clone)"));
		// The scene change lands between 4.9 and 5.1 seconds after the Level1 click, and the
		// target is FOOT_WASH.
		Host.Seconds (4.9f);
		Assert.Equal (Const.CHOOSE_LVL, Scene ());
		Host.Seconds (0.2f);
		Assert.Equal (Const.FOOT_WASH, Scene ());
		Assert.NotNull (Find ("Whirpool1(Clone)"));
		Assert.Null (Find ("Bubbles1(Clone)"));
	}

	[Theory]
	[InlineData ("Level4", "FishSpaScene", 0, 0)]
	[InlineData ("Level5", "EssentialOilsScene", 1, 1)]
	public void LaterLevelsWaitSevenSecondsAndSetTheirFlags (string level, string scene, int endEffectDisable, int destroyEndEffect) {
		Boot ();
		PlayerPrefs.SetInt (Const.LEVEL_UNLOCKED, 7);
		PlayerPrefs.SetInt (Const.FISH_SPA_END_EFFECT_DISABLE, 1);
		PlayerPrefs.SetInt (Const.DESTROY_END_EFFECT, 0);
		OpenLevelSelect ();
		Click (level);
		Assert.Equal (endEffectDisable, Pref (Const.FISH_SPA_END_EFFECT_DISABLE));
		Assert.Equal (destroyEndEffect, Pref (Const.DESTROY_END_EFFECT));
		Assert.Equal (-1, Pref (Const.NEW_GAME));
		Host.Seconds (6.9f);
		Assert.Equal (Const.CHOOSE_LVL, Scene ());
		Host.Seconds (0.2f);
		Assert.Equal (scene, Scene ());
	}

	[Fact]
	public void BackEscapeAndGalleryLeaveTheLevelSelect () {
		Boot ();
		OpenLevelSelect ();
		Click ("BackButton");
		// The scene is checked one frame after each press.
		Host.Frame ();
		Assert.Equal (Const.START_SCENE, Scene ());
		OpenLevelSelect ();
		Key ();
		Host.Frame ();
		Assert.Equal (Const.START_SCENE, Scene ());
		OpenLevelSelect ();
		Click ("GalleryButton");
		Host.Frame ();
		// The gallery button also sets LOADED_GALERY to 1.
		Assert.Equal (1, Pref (Const.LOADED_GALERY));
		Assert.Equal (Const.GALERY_SCENE, Scene ());
	}

	/// <summary>A level's bottom buttons as the pedicure scene holds them.</summary>
	static void PedicureButtons () {
		GameObject canvas = Scenes.Obj ("LevelCanvas");
		UiPedicure ui = canvas.AddComponent<UiPedicure> ();
		ui.Quit = Scenes.Obj ("QuitPanel", canvas.transform, false);
		ui.EndOfLevelEffect = Scenes.Obj ("EndOfLevelEffect", canvas.transform, false);
		// The 2-second timer matches the window the Next check uses: still PEDICURE at 1.9
		// seconds, FISH_SPA at 2.1 seconds.
		ui.Timer = 2;
		Scenes.Btn ("NextButton", canvas.transform, ui.OnNextPress);
		Scenes.Btn ("BackButton", canvas.transform, ui.OnBackPress);
		Scenes.Btn ("QuitButton", canvas.transform, ui.OnQuitPress);
		Scenes.Btn ("YesButton", ui.Quit.transform, ui.OnYesPress);
		Scenes.Btn ("NoButton", ui.Quit.transform, ui.OnNoPress);
	}

	[Fact]
	public void LevelButtonsMoveByBuildIndexAndQuit () {
		Boot ();
		Open (Const.PEDICURE, PedicureButtons);
		Click ("NextButton");
		Assert.True (Find ("EndOfLevelEffect").activeSelf);
		Host.Seconds (1.9f);
		Assert.Equal (Const.PEDICURE, Scene ());
		Host.Seconds (0.2f);
		Assert.Equal (Const.FISH_SPA, Scene ());

		Open (Const.PEDICURE, PedicureButtons);
		Click ("BackButton");
		Host.Frame ();
		Assert.Equal (Const.SMELLY_FOOT, Scene ());

		Open (Const.PEDICURE, PedicureButtons);
		// QuitButton opens the panel and NoButton closes it again. Only QuitButton followed by
		// YesButton leaves for the start scene.
		Click ("QuitButton");
		Assert.True (Find ("QuitPanel").activeSelf);
		Click ("NoButton");
		Assert.False (Find ("QuitPanel").activeSelf);
		Click ("QuitButton");
		Click ("YesButton");
		Host.Frame ();
		Assert.Equal (Const.START_SCENE, Scene ());
	}
}
