/*
 * Plays the pedicure and fish spa scenes through. Pedicure starts with scissors cutting ten nails
 * one at a time. The test triggers the cut clip's events by hand. Six handled tools follow, each
 * handing on to the next, with the bar checked after every tool. The polish tool paints the nails
 * in the color chosen by tapping the picker. The fish spa tests tap a spot to add fish and advance
 * time. They check that the bar grows every two seconds by an amount set by the fish count, and
 * that saved nail colors and effect flags are restored and updated.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PedicureAndFishTests : GameTest {
	/// <summary>
	/// Index i of each name list is the nail at spot At (i).
	/// </summary>
	static readonly string[] CutNames = { "n1", "n2", "n3", "n4", "n5", "n11", "n21", "n31", "n41", "n51" };
	static readonly string[] PaintNames = { "FirstNail", "SecondNail", "ThirdNail", "FourthNail", "FifthNail", "FirstNail1", "SecondNail1", "ThirdNail1", "FourthNail1", "FifthNail1" };
	static readonly Color[] Colors = { new Color (1, 0, 0), new Color (0, 1, 0), new Color (0, 0, 1) };
	
	static Vector3 At (int i) {
		// Spots are 2 apart starting at x = -9: i = 0 gives -9 and i = 9 gives 9, all at y 3.
		return new Vector3 (2 * i - 9, 3);
	}

	static Vector3[] All (Vector3 offset) {
		// Returns all ten spots shifted by one offset, used as a drag path over every nail.
		return Enumerable.Range (0, 10).Select (i => At (i) + offset).ToArray ();
	}

	/// <summary>Ten sprites at the nail spots: name i (or one name), tag, alpha, collider on.</summary>
	static GameObject[] Ten (System.Func<int, string> name, string tag, float alpha, Transform parent = null) {
		GameObject[] made = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Takes the name from the index function, so a constant function gives ten objects
			// with one name.
			made [i] = Sprite (name (i), At (i).x, 3, alpha, true, parent);
			made [i].tag = tag;
		}
		return made;
	}

	/// <summary>The pedicure scene: the nails and skin the tools act on, scissors first, each tool handing on to the next.</summary>
	static void Pedicure () {
		GameObject bar = Bar ().gameObject;
		GameObject[] cut = Ten (i => CutNames [i], "Untagged", 1);
		// The scissors are the only tool armed at the start.
		NailCut scissors = Tool<MoveTool> ("Scissors", -6, -6, true).gameObject.AddComponent<NailCut> ();
		scissors.NailAnimator = Put ("NailAnimator", 0, 20);
		scissors.NailAnimator.AddComponent<Animator> ();
		// This component takes the cut clip's events; Cut below calls them directly.
		DisableAnimChi chi = scissors.NailAnimator.AddComponent<DisableAnimChi> ();
		chi.Nails = cut;
		chi.Scissors = scissors.gameObject;
		TurpijaTrigger file = Handle ("NailFile", "File", -4).AddComponent<TurpijaTrigger> ();
		Turpija1Trigger file1 = Handle ("NailFile1", "File1", -2).AddComponent<Turpija1Trigger> ();
		SlideCleaner slide = Handle ("SlideCleaner", "Slide", 0).AddComponent<SlideCleaner> ();
		RemoveExtraSkin skin = Handle ("Pusher", "Push", 2).AddComponent<RemoveExtraSkin> ();
		TweesersCol tweezers = Handle ("Tweezers", "Tweezer", 4).AddComponent<TweesersCol> ();
		NailBrush brush = Handle ("PolishHandle", "Nail", 6).AddComponent<NailBrush> ();
		// Handle returns the child that carries the collider. Each link therefore points at the
		// child's parent, the whole handle object.
		scissors.ActivateNext = file.transform.parent.gameObject;
		file.NextTool = file1.transform.parent.gameObject;
		file1.NextTool = slide.transform.parent.gameObject;
		slide.NextTool = skin.transform.parent.gameObject;
		skin.NextTool = tweezers.transform.parent.gameObject;
		tweezers.NextTool = brush.transform.parent.gameObject;
		brush.ActivateNext = Next ().gameObject;
		slide.cleanSpeed = file.cleaningSpeed = file1.cleaningSpeed = 0.2f;
		tweezers.cleaningSpeed = 0.25f;
		scissors.NextLvlImg = file.NextLvlImg = file1.NextLvlImg = slide.NextLvlImg = skin.NextLvlImg = tweezers.NextLvlImg = brush.NextLvlImg = bar;
		// The file layers start fully transparent, at alpha 0.
		Ten (i => "FileNail" + i, "NailFileNails", 0);
		Ten (i => "File1Nail" + i, "NailFile1Nails", 0);
		Ten (i => "ExtraSkin1", "Untagged", 1);
		// Each Skin i has a disabled renderer and an ExtraSkin child. Skin0's renderer is expected
		// to be enabled after the skin steps.
		for (int i = 0; i < 10; i++) {
			GameObject cleaned = Put ("Skin" + i, At (i).x, 20);
			cleaned.AddComponent<SpriteRenderer> ().enabled = false;
			Sprite ("ExtraSkin", At (i).x, 3, 1, true, cleaned.transform);
		}
		Ten (i => "Wound" + i, "Wound", 1);
		foreach (GameObject nail in Ten (i => PaintNames [i], "Untagged", 1))
			nail.AddComponent<NailColorChange> ().NailColors = Colors;
		// The picker's sprites are named red, green and blue, indexes 0 to 2, matching Colors.
		Sprite ("ColorPicker", 9, -6, 1, true).AddComponent<KeperOfColors> ().NailColors = new [] { new Sprite { name = "red" }, new Sprite { name = "green" }, new Sprite { name = "blue" } };
	}

	/// <summary>Cuts nail i as the player and the cut clip do: drop the scissors on it, then the clip's events.</summary>
	static void Cut (int i) {
		DisableAnimChi chi = Find ("NailAnimator").GetComponent<DisableAnimChi> ();
		Drag ("Scissors", 3, At (i));
		chi.PlayCuttSound ();
		chi.DestoryIt (i);
		Host.Seconds (3);
		chi.ActivateScissors ();
		Host.Seconds (3.5f);
	}

	[Fact]
	public void PedicurePlaysThrough () {
		// Preset to 1 so the test shows that finishing the pedicure resets it to 0.
		PlayerPrefs.SetInt (Const.FISH_SPA_END_EFFECT_DISABLE, 1);
		Boot ();
		Open (Const.PEDICURE, Pedicure);
		for (int i = 0; i < 10; i++)
			Cut (i);
		Assert.True (Host.Until (() => Armed ("NailFile"), 1));
		// All ten cuts together fill about 0.15.
		Assert.InRange (Fill (), 0.15f, 0.17f);
		Assert.Equal ("FirstNailCut", Host.Triggers (Find ("NailAnimator").GetComponent<Animator> ()) [0]);
		string[] tools = { "NailFile", "NailFile1", "SlideCleaner", "Pusher", "Tweezers", "PolishHandle" };
		// Bar readings expected after each of the five tools from the file to the tweezers.
		float[] steps = { 0.3f, 0.45f, 0.5f, 0.6f, 0.75f };
		for (int t = 0; t < 5; t++) {
			Drag (tools [t], 6, All (Below));
			// The tool name is the failure message, so a stalled chain reports which tool never
			// armed.
			Assert.True (Host.Until (() => Armed (tools [t + 1]), 1), tools [t + 1]);
			Assert.InRange (Fill (), steps [t], steps [t] + 0.02f);
			Assert.False (Find (tools [t]).activeSelf);
		}
		Assert.True (Find ("Skin0").GetComponent<SpriteRenderer> ().enabled);
		// One tap moves the color from index 0 to 1, green.
		Host.Tap (new Vector3 (9, -6));
		Assert.Equal (1, Pref (Const.NAIL_COLOR));
		Assert.Equal ("green", Find ("ColorPicker").GetComponent<SpriteRenderer> ().sprite.name);
		Drag ("PolishHandle", 3, All (Below));
		Assert.True (Host.Until (() => Find ("NextButton").GetComponent<Button> ().interactable, 1));
		// Every painted nail gets Colors[1] and has index 1 saved under its own name.
		Assert.All (PaintNames, n => Assert.Equal (Colors [1], Find (n).GetComponent<SpriteRenderer> ().color));
		Assert.All (PaintNames, n => Assert.Equal (1, Pref (Const.NAIL_COLOR + n)));
		Assert.Equal (4, Pref (Const.LEVEL_UNLOCKED));
		Assert.Equal (0, Pref (Const.FISH_SPA_END_EFFECT_DISABLE));
		Assert.False (Find ("Bar").activeSelf);
	}

	[Fact]
	public void ScissorsWaitForTheClipAndTenCutsAndTheColoursWrap () {
		Boot ();
		Open (Const.PEDICURE, Pedicure);
		Drag ("Scissors", 3, At (0));
		// A drop disarms the scissors until ActivateScissors is called. The second drop therefore
		// leaves n2's collider enabled.
		Assert.False (Armed ("Scissors"));
		Drag ("Scissors", 3, At (1));
		Assert.True (Find ("n2").GetComponent<BoxCollider2D> ().enabled);
		Find ("NailAnimator").GetComponent<DisableAnimChi> ().ActivateScissors ();
		Host.Seconds (6);
		for (int i = 1; i < 9; i++)
			Cut (i);
		// After nine cuts the count is 9, but the bar is still at 0 and the file is not armed.
		// Only the tenth cut hides the scissors and arms the file.
		Assert.Equal (9, Find ("Scissors").GetComponent<NailCut> ().count);
		Assert.Equal (0f, Fill ());
		Assert.False (Armed ("NailFile"));
		Cut (9);
		Assert.False (Find ("Scissors").activeSelf);
		Assert.True (Armed ("NailFile"));

		int[] colours = new int[4];
		for (int i = 0; i < 4; i++) {
			Host.Tap (new Vector3 (9, -6));
			colours [i] = Pref (Const.NAIL_COLOR);
		}
		// Starting from 1 after the first tap, the index steps 1, 2, then wraps to 0, then 1.
		Assert.Equal (new [] { 1, 2, 0, 1 }, colours);
	}

	static readonly Vector3 Spot = new Vector3 (0, -3);

	/// <summary>The fish spa scene: two painted nails, the start-up, the fish counter and the tap spot.</summary>
	static void FishSpa () {
		FishSpaStartUp startUp = Put ("StartUp", 0, 20).AddComponent<FishSpaStartUp> ();
		startUp.Nails = new [] { Sprite ("FirstNail", 0, 3, 1, null), Sprite ("SecondNail", 2, 3, 1, null) };
		startUp.NailColors = Colors;
		startUp.ToActivate = new [] { Put ("FishHint", 0, 5, null, false) };
		// The hint appears when this 3-second timer runs out: hidden at 2.8 seconds, shown at 3.0.
		startUp.Timer = 3;
		startUp.EndEffect = Put ("EndEffect", 0, 20);
		FishCount count = Put ("FishCount", 0, 20).AddComponent<FishCount> ();
		count.Top = Put ("Top", 0, 9);
		count.Top.AddComponent<Image> ().fillAmount = 0;
		count.Bot = Put ("Bot", 0, 9);
		count.Next = Next ().gameObject;
		GameObject spot = Sprite ("FishSpot", Spot.x, Spot.y, 1, true);
		spot.AddComponent<Animator> ();
		FishScript fish = spot.AddComponent<FishScript> ();
		fish.FishPref = Put ("Fish", 0, 20);
		fish.Fishtank = Put ("Fishtank", 0, 0);
		fish.SplashEffect = Put ("Splash", 0, 20);
		fish.EatingStuffEffect = Put ("EatStuff", 0, 20);
		fish.FishPopUp = Put ("FishPopUp", 0, 5);
		// The spot's animator receives "Idle0" when the scene opens.
		fish.TriggerAnim = new [] { "Idle0", "Idle1", "Idle2", "Idle3" };
	}

	[Fact]
	public void FishSpaPlaysThrough () {
		// Only FirstNail has a saved color, index 2. SecondNail has no key and stays white.
		PlayerPrefs.SetInt (Const.NAIL_COLOR + "FirstNail", 2);
		// With the flag at 0, EndEffect is kept. Finishing sets the flag to 1, so reopening
		// removes EndEffect.
		PlayerPrefs.SetInt (Const.FISH_SPA_END_EFFECT_DISABLE, 0);
		Boot ();
		Open (Const.FISH_SPA, FishSpa);
		Assert.Equal (Colors [2], Find ("FirstNail").GetComponent<SpriteRenderer> ().color);
		Assert.Equal (new Color (1, 1, 1, 1), Find ("SecondNail").GetComponent<SpriteRenderer> ().color);
		Assert.NotNull (Find ("EndEffect"));
		Assert.Equal (new [] { "Idle0" }, Host.Triggers (Find ("FishSpot").GetComponent<Animator> ()));
		for (int i = 0; i < 4; i++)
			Host.Tap (Spot);
		Assert.False (Find ("FishPopUp").activeSelf);
		Assert.Equal (3, Find ("Fishtank").transform.childCount);
		Assert.Equal (3, Host.Objects.Count (o => o.name == "Splash(Clone)"));
		Find ("FishSpot").GetComponent<FishScript> ().EatStuff ();
		Assert.Equal ("EatStuff(Clone)", Find ("FishSpot").transform.GetChild (0).name);
		Host.Seconds (2.8f);
		Assert.False (Find ("FishHint").activeSelf);
		// With three fish, the first two-second tick adds 0.06.
		Assert.Equal (0.06f, Find ("Top").GetComponent<Image> ().fillAmount, 3);
		Host.Seconds (0.2f);
		Assert.True (Find ("FishHint").activeSelf);
		Assert.Equal (1, Pref (Const.FISH_SPA_END_EFFECT_DISABLE));
		Assert.True (Host.Until (() => Find ("NextButton").GetComponent<Button> ().interactable, 30));
		// The bar completes between 32 and 33 seconds of simulated time, unlocking level 5 and
		// hiding Top and Bot.
		Assert.InRange (Time.time, 32, 33);
		Assert.Equal (5, Pref (Const.LEVEL_UNLOCKED));
		Assert.False (Find ("Top").activeSelf);
		Assert.False (Find ("Bot").activeSelf);

		Open (Const.FISH_SPA, FishSpa);
		Assert.Null (Find ("EndEffect"));
	}

	[Fact]
	public void TheBarFillsEveryTwoSecondsByTheFishCount () {
		Boot ();
		Open (Const.FISH_SPA, FishSpa);
		Image top = Find ("Top").GetComponent<Image> ();
		// Every 2 seconds the bar grows by an amount that depends on the fish count. With 0, 1, 2
		// and 3 fish it adds 0.02, 0.03, 0.03 and 0.06, giving 0.02, 0.05, 0.08 and 0.14.
		Host.Seconds (2);
		Assert.Equal (0.02f, top.fillAmount, 3);
		Host.Tap (Spot);
		Host.Seconds (2);
		Assert.Equal (0.05f, top.fillAmount, 3);
		Host.Tap (Spot);
		Host.Seconds (2);
		Assert.Equal (0.08f, top.fillAmount, 3);
		Host.Tap (Spot);
		Host.Seconds (2);
		Assert.Equal (0.14f, top.fillAmount, 3);
	}
}
