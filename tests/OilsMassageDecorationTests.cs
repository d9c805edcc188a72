/*
 * Plays three scenes end to end: essential oils, foot massage and foot decoration. Each builder
 * places two feet, overlay pairs for the feet, and tools where only the first is armed. Each tool
 * names the next one to activate. The tests drag tools across the feet, wait for the next tool to
 * be armed and check the progress bar after each step. The oils run fills in quarters and the
 * massage run in fifths. Finishing saves LEVEL_UNLOCKED. Decoration instead saves the picked
 * sprite index under a key per slot and deletes it when the slot is tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OilsMassageDecorationTests : GameTest {
	static bool NextReady () {
		// This is the finish condition used with Host.Until: the Next button becomes interactable
		// only when the level is done.
		return Find ("NextButton").GetComponent<Button> ().interactable;
	}

	static float Alpha (string overlay) {
		// Reads an overlay's alpha to check how visible an oil layer is.
		return Find (overlay).GetComponent<SpriteRenderer> ().color.a;
	}

	/// <summary>The essential oils scene: two feet, the two bottles, towel and cream below them.</summary>
	static void Oils () {
		GameObject bar = Bar ().gameObject, next = Next ().gameObject, massage = Put ("HandMassage", 0, 0, null, false);
		// Each pair holds one overlay per foot, index i going with feet[i]. Their names end in 1
		// and 2, as Find ("Oil1OnFoot2") shows.
		GameObject[] oil = Pair ("OilOnFoot", 1, false), oil1 = Pair ("Oil1OnFoot", 1, false), cream = Pair ("CreamOnFoot", 1, false);
		// Only the first bottle starts armed. Both bottles share the same sprite arrays and hold
		// both bottle objects.
		MoveToolEssentialOils[] bottles = { Tool<MoveToolEssentialOils> ("EssentialOil", -4, -6, true), Tool<MoveToolEssentialOils> ("EssentialOil1", -2, -6, false) };
		foreach (MoveToolEssentialOils bottle in bottles) {
			bottle.EssentialOil = Sprites ("oil");
			bottle.EssentialOil1 = Sprites ("oil1");
			bottle.essentialOil = bottles [0].gameObject;
			bottle.essentialOil1 = bottles [1].gameObject;
		}
		Tool<MoveTool> ("Towel", 2, -6, false);
		Tool<MoveTool> ("Cream", 4, -6, false);
		GameObject[] feet = { Sprite ("Foot1", 0, 0, 1, true), Sprite ("Foot2", 3, 0, 1, true) };
		// Both feet share the overlay arrays and the activation chain, but each gets its own Foot
		// and its own FootOil, taken from the second oil's pair.
		for (int i = 0; i < 2; i++) {
			EssentialOilsTrigger foot = feet [i].AddComponent<EssentialOilsTrigger> ();
			foot.Next = next;
			foot.Top = bar;
			foot.Bot = Find ("Bar");
			foot.cleanSpeed = 0.05f;
			foot.Feet = feet;
			foot.Foot = feet [i];
			foot.FootOil = oil1 [i];
			foot.FeetOil = oil;
			foot.FeetOil1 = oil1;
			foot.CreamOnFoot = cream;
			foot.HandMassageAnim = massage;
			// The chain runs second bottle, then towel, then cream. Each foot holds the same
			// references, so either foot can advance it.
			foot.FirstToActivate = bottles [1].gameObject;
			foot.SecondToActivate = Find ("Towel");
			foot.ThirdToActivate = Find ("Cream");
		}
	}

	static void OilsUpToTheTowel () {
		Boot ();
		Open (Const.ESSENTITAL_OILS, Oils);
		Drag ("EssentialOil", 3, Foot1);
		Assert.True (Host.Until (() => Armed ("EssentialOil1"), 12));
		// Each of the four steps adds about a quarter: 0.25 to 0.27, then 0.5 to 0.52, 0.75 to
		// 0.77, and finally exactly 1.
		Assert.InRange (Fill (), 0.25f, 0.27f);
		Drag ("EssentialOil1", 3, Foot1);
		Assert.True (Host.Until (() => Armed ("Towel"), 12));
		Assert.InRange (Fill (), 0.5f, 0.52f);
	}

	[Fact]
	public void EssentialOilsPlaysThrough () {
		OilsUpToTheTowel ();
		Drag ("Towel", 12, Foot1, Foot2);
		Assert.True (Host.Until (() => Armed ("Cream"), 1));
		Assert.InRange (Fill (), 0.75f, 0.77f);
		Drag ("Cream", 3, Foot1);
		Assert.True (Host.Until (NextReady, 12));
		Assert.Equal (1f, Fill ());
		Assert.False (Find ("Bar").activeSelf);
		// Completing the essential oils scene unlocks level 6.
		Assert.Equal (6, Pref (Const.LEVEL_UNLOCKED));
	}

	[Fact]
	public void BottlesShowInUseAndTheTowelNeedsTheHalfVisibleOilWipedOnBothFeet () {
		Boot ();
		Open (Const.ESSENTITAL_OILS, Oils);
		Host.Press (new Vector3 (-4, -6));
		Host.Frame ();
		// While held, the bottle shows sprite "oil1". After release it shows "oil0" and is back at
		// its start position (-4, -6).
		Assert.Equal ("oil1", Find ("EssentialOil").GetComponent<SpriteRenderer> ().sprite.name);
		Host.MoveTo (new Vector3 (-4, -3));
		Host.Frames (3);
		Host.Release ();
		Host.Frame ();
		Assert.Equal ("oil0", Find ("EssentialOil").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (new Vector3 (-4, -6), Find ("EssentialOil").transform.position);

		OilsUpToTheTowel ();
		// After both oils, the first overlay is hidden. The second oil is showing and half visible
		// on Foot2, although only Foot1 was dragged over.
		Assert.False (Find ("OilOnFoot1").activeSelf);
		Assert.True (Find ("Oil1OnFoot2").activeSelf);
		Assert.InRange (Alpha ("Oil1OnFoot2"), 0.5f, 0.6f);
		// Wiping one foot sets DONE_WITH_TOOL to 1, but after 20 frames the cream is still not
		// armed and the bar has not moved. The towel step completes only once the second foot is
		// wiped too.
		Drag ("Towel", 12, Foot1);
		Assert.Equal (1, Pref (Const.DONE_WITH_TOOL));
		Host.Frames (20);
		Assert.False (Armed ("Cream"));
		Assert.InRange (Fill (), 0.5f, 0.52f);
		Drag ("Towel", 12, Foot2);
		Assert.False (Find ("Oil1OnFoot2").activeSelf);
		Assert.True (Host.Until (() => Armed ("Cream"), 1));
	}

	/// <summary>The foot massage scene: the first oil's collider on a child of its bottle, then oil, towel and two creams.</summary>
	static void Massage () {
		GameObject bar = Bar ().gameObject, next = Next ().gameObject, hands = Put ("MassageAnimation", 0, 0, null, false);
		hands.AddComponent<DisablorObj> ();
		GameObject[] oil = Pair ("OilOnFoot", 1, false), oil1 = Pair ("Oil1OnFoot", 1, false), cream = Pair ("CreamOnFoot", 1, false), cream1 = Pair ("Cream1OnFoot", 1, false);
		// The first bottle is a handle object whose collider sits on its child, so the drag below
		// targets Foot1 + Below rather than Foot1.
		Handle ("EssentialOilBottle", "EssentialOil", -4, true);
		GameObject[] tools = { Tool<MoveTool> ("EssentialOil1", -2, -6, false).gameObject, Tool<MoveTool> ("Towel", 2, -6, false).gameObject,
			Tool<MoveTool> ("Cream", 4, -6, false).gameObject, Tool<MoveTool> ("Cream1", 6, -6, false).gameObject };
		GameObject[] feet = { Sprite ("Foot1", 0, 0, 1, true), Sprite ("Foot2", 3, 0, 1, true) };
		for (int i = 0; i < 2; i++) {
			MassageFeet foot = feet [i].AddComponent<MassageFeet> ();
			foot.FirstToActivate = tools [0];
			foot.SecondToActivate = tools [1];
			foot.ThirdToActivate = tools [2];
			foot.FourthToActivate = tools [3];
			foot.HandsMassage = hands;
			foot.FootOil1 = oil1 [i];
			foot.FeetOil = oil;
			foot.FeetOil1 = oil1;
			foot.FeetCream = cream;
			foot.FeetCream1 = cream1;
			foot.MyFeet = feet;
			foot.Top = bar;
			foot.Bot = Find ("Bar");
			foot.Next = next;
			foot.cleaningSpeed = 0.05f;
		}
	}

	[Fact]
	public void FootMassagePlaysThrough () {
		Boot ();
		Open (Const.FOOT_MASSAGE, Massage);
		Drag ("EssentialOilBottle", 3, Foot1 + Below);
		Assert.False (Find ("EssentialOilBottle").activeSelf);
		// Dropping the bottle hides it and shows the hands animation. By the time the bar passes
		// 0.2, the animation is hidden again.
		Assert.True (Find ("MassageAnimation").activeSelf);
		Assert.True (Host.Until (() => Armed ("EssentialOil1"), 12));
		// The massage bar moves in fifths. The test waits for each threshold, 0.2, 0.4, 0.6 and
		// 0.8, before the next tool.
		Assert.True (Host.Until (() => Fill () > 0.2f, 1));
		Assert.False (Find ("MassageAnimation").activeSelf);
		Drag ("EssentialOil1", 3, Foot1);
		Assert.True (Host.Until (() => Armed ("Towel"), 12));
		Assert.True (Host.Until (() => Fill () > 0.4f, 1));
		// The second oil reads about half visible here, 0.45 to 0.5.
		Assert.InRange (Alpha ("Oil1OnFoot2"), 0.45f, 0.5f);
		Drag ("Towel", 12, Foot1, Foot2);
		// Unlike the other steps, wiping both feet arms the cream with no wait.
		Assert.True (Armed ("Cream"));
		Assert.True (Host.Until (() => Fill () > 0.6f, 1));
		Drag ("Cream", 3, Foot1);
		Assert.True (Host.Until (() => Armed ("Cream1"), 12));
		Assert.True (Host.Until (() => Fill () > 0.8f, 1));
		Drag ("Cream1", 3, Foot1);
		Assert.True (Host.Until (NextReady, 12));
		// Completing the massage unlocks level 7.
		Assert.Equal (7, Pref (Const.LEVEL_UNLOCKED));
		Assert.False (Find ("Bar").activeSelf);
	}

	/// <summary>The foot decoration scene: the picker, the draggable ring, anklet and sticker, and a slot for each.</summary>
	static void Decoration () {
		// Sprite names end in their index, so ring1 is rings[1], as the ring checks below rely on.
		Sprite[] rings = Sprites ("ring"), necks = Sprites ("anklet"), stickers = Sprites ("sticker");
		GameObject bar = Bar ().gameObject, next = Next ().gameObject;
		FootDecorSliders sliders = Put ("Sliders", 0, 20).AddComponent<FootDecorSliders> ();
		sliders.RingIcon = Put ("RingIcon", 0, 8);
		sliders.RingAnim = Put ("RingAnim", 0, 20);
		sliders.RingAnim.AddComponent<Animator> ();
		sliders.RingSprites = rings;
		sliders.FootNeckSprites = necks;
		sliders.Stickers = stickers;
		FootRingTrigger ring = Tool<MoveTool> ("Ring", -4, -6, false).gameObject.AddComponent<FootRingTrigger> ();
		FootNeckTrigger neck = Tool<MoveTool> ("Anklet", -2, -6, false).gameObject.AddComponent<FootNeckTrigger> ();
		StickerTrigger sticker = Tool<MoveTool> ("Sticker", 0, -6, false).gameObject.AddComponent<StickerTrigger> ();
		// All three triggers share the one icon object the picker hides and shows.
		ring.RingIcon = neck.FootNeckIcon = sticker.StickerIcon = sliders.RingIcon;
		ring.Top = neck.Top = sticker.Top = bar;
		ring.Bot = neck.Bot = sticker.Bot = Find ("Bar");
		ring.Next = neck.Next = sticker.Next = next;
		ring.Rings = rings;
		neck.Necks = necks;
		sliders.Ring = ring.gameObject;
		sliders.FootNeck = neck.gameObject;
		sliders.FootSticker = sticker.gameObject;
		// Tags and slots pair by index. Slot i sits at x = 4i - 4: ToeRing at -4, Ankle at 0, Heel
		// at 4, all at y 3.
		string[] tags = { "FootRing", "FeetNeck", "FeetSticker" }, slots = { "ToeRing", "Ankle", "Heel" };
		for (int i = 0; i < 3; i++) {
			GameObject slot = Sprite (slots [i], 4 * i - 4, 3, 1, true);
			slot.tag = tags [i];
			slot.AddComponent<DeleteDecorationScript> ();
		}
	}

	static string Shown (string slot) {
		// Returns null when the slot has no sprite, which is how the tests see an empty slot or
		// tool.
		return Find (slot).GetComponent<SpriteRenderer> ().sprite?.name;
	}

	[Fact]
	public void FootDecorationPlaysThrough () {
		Boot ();
		Open (Const.FOOT_DECORATION, Decoration);
		FootDecorSliders sliders = Find ("Sliders").GetComponent<FootDecorSliders> ();
		// Pressing the icon hides it and fires the picker's "Slide1" trigger.
		sliders.RingIconPress ();
		Assert.False (Find ("RingIcon").activeSelf);
		Assert.Equal (new [] { "Slide1" }, Host.Triggers (Find ("RingAnim").GetComponent<Animator> ()));
		sliders.RingPress (1);
		Assert.Equal ("ring1", Shown ("Ring"));
		Drag ("Ring", 3, new Vector3 (-4, 3));
		// The drop copies ring1 onto ToeRing and saves index 1 under FOOT_RING plus the slot's
		// name. The tool is emptied, disarmed, sent back to (-4, -6), and the icon returns.
		Assert.Equal ("ring1", Shown ("ToeRing"));
		Assert.Equal (1, Pref (Const.FOOT_RING + "ToeRing"));
		Assert.Null (Shown ("Ring"));
		Assert.False (Armed ("Ring"));
		Assert.Equal (new Vector3 (-4, -6), Find ("Ring").transform.position);
		Assert.True (Find ("RingIcon").activeSelf);
		Host.Frames (20);
		// Each placed decoration adds about 0.3, and the third completes the bar.
		Assert.InRange (Fill (), 0.3f, 0.32f);
		sliders.FootNeckPress (2);
		Drag ("Anklet", 3, new Vector3 (0, 3));
		Assert.Equal ("anklet2", Shown ("Ankle"));
		Assert.Equal (2, Pref (Const.FOOT_NECK + "Ankle"));
		Host.Frames (20);
		Assert.InRange (Fill (), 0.6f, 0.62f);
		sliders.StickerPress (0);
		Drag ("Sticker", 3, new Vector3 (4, 3));
		Assert.Equal ("sticker0", Shown ("Heel"));
		Assert.Equal (0, Pref (Const.FOOT_STICKER + "Heel"));
		Assert.True (Host.Until (NextReady, 1));
		Assert.False (Find ("Bar").activeSelf);

		// Tapping a filled slot clears its sprite and deletes its own key. Other slots' keys stay.
		Host.Tap (new Vector3 (4, 3));
		Assert.Null (Shown ("Heel"));
		Assert.False (PlayerPrefs.HasKey (Const.FOOT_STICKER + "Heel"));
		Assert.True (PlayerPrefs.HasKey (Const.FOOT_RING + "ToeRing"));
	}

	[Fact]
	public void TheLastPickIsTheOneSaved () {
		Boot ();
		Open (Const.FOOT_DECORATION, Decoration);
		FootDecorSliders sliders = Find ("Sliders").GetComponent<FootDecorSliders> ();
		sliders.RingPress (0);
		sliders.FootNeckPress (2);
		// RingPress (0) then FootNeckPress (2) yields ring2 on the toe. The ring drop uses
		// whichever index was picked last, even from the anklet list.
		Drag ("Ring", 3, new Vector3 (-4, 3));
		Assert.Equal ("ring2", Shown ("ToeRing"));
		Assert.Equal (2, Pref (Const.FOOT_RING + "ToeRing"));
	}
}
