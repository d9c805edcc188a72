/*
 * Builds the foot wash and smelly foot scenes in code and plays them through with dragged tools,
 * checking the progress bar, which tool is armed next and the PlayerPrefs each scene leaves. Wash
 * and Smelly create every object the scene scripts reference, are handed to Open, and wire each
 * foot's script to the tools it arms in order. Each test drags a tool along a list of stops, waits
 * with Host.Until for the next tool to be armed, and checks Fill against the expected bar value.
 * Two further tests check that an unarmed tool stays at rest, that finishing one foot only arms,
 * and that a nail is counted once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WashAndSmellyTests : GameTest {

	/// <summary>The foot wash scene: two feet sharing one bar, the tools resting below them.</summary>
	static void Wash () {
		Image bar = Bar ();
		Button next = Next ();
		GameObject effect = Put ("ShowerEffect", 0, -6, null, false);
		effect.AddComponent<ParticleSystem> ();
		GameObject[] bubbles = { Sprite ("Bubble1", 0, 0, 0, false), Sprite ("Bubble2", 3, 0, 0, false) };
		GameObject[] gel = Pair ("GelOnFoot", 1, false);
		GameObject massage = Put ("MassageAnimation", 0, 0, null, false);
		Transform foam = Put ("SoapBubbles", 0, 0).transform;
		GameObject showerPos = Put ("ShowerPos", 0, -6);
		Tool<MoveTool> ("Soap", -4, -6, true);
		Tool<MoveTool> ("Sponge", -2, -6, false);
		MoveTool handle = Tool<MoveTool> ("Handle", 0, -6, false);
		handle.ShowerEffect = effect;
		// The shower is created under Handle's transform, so dragging the handle carries it, and
		// the handle's ShowerEffect is the same particle object the feet use.
		CleaningTool shower = Sprite ("Shower", 0, -4, 1, true, handle.transform).AddComponent<CleaningTool> ();
		MoveTool gelTool = Tool<MoveTool> ("Gel", 2, -6, false);
		CleaningTool towel = Tool<MoveTool> ("Towel", 4, -6, false).gameObject.AddComponent<CleaningTool> ();
		// Both cleaning tools share the bar, bubbles and next button, and each points
		// SecondToActivate at the towel itself.
		foreach (CleaningTool tool in new [] { shower, towel }) {
			tool.cleanSpeed = 0.05f;
			tool.NextLvlImg = bar;
			tool.WetFeet = bubbles;
			tool.NextToactivate = next.gameObject;
			tool.SecondToActivate = towel.gameObject;
		}
		// Both feet share the massage object, the gel pair, the bar, the bubbles and the chain
		// Sponge, Handle, Gel. Each foot gets its own soap and dust sprite at its own x, 0 or 3,
		// plus one inactive Foam object used as both soapFoam and spongeBubbles.
		GameObject[] feet = { Sprite ("Foot1", 0, 0, 1, true), Sprite ("Foot2", 3, 0, 1, true) };
		for (int i = 0; i < 2; i++) {
			FeetColider foot = feet [i].AddComponent<FeetColider> ();
			foot.MassageAnim = massage;
			foot.ActivateNext = handle.gameObject;
			foot.GelOnFoot = gel;
			foot.NextLevelImg = bar;
			foot.WaterBubbles = bubbles;
			foot.SoapOnFoot = Sprite ("SoapOnFoot" + i, 3 * i, 0, 0, null);
			foot.DustFoot = Sprite ("DustFoot" + i, 3 * i, 0, 1, null);
			foot.cleaningSpeed = 0.05f;
			foot.FirstToActivate = Find ("Sponge");
			foot.SecondToActivate = handle.gameObject;
			foot.ThirdToActivate = gelTool.gameObject;
			foot.ShowerPos = showerPos;
			foot.ShowerEffect = effect;
			foot.soapBubble = foam.gameObject;
			foot.soapFoam = foot.spongeBubbles = Put ("Foam", 0, 20, null, false);
			foot.Feet = feet;
		}
		// The gel tool is linked to the first foot only, and the test drags gel over Foot1 alone.
		gelTool.gameObject.AddComponent<FootColliderActivate> ().Foot = feet [0];
	}

	[Fact]
	public void FootWashPlaysThrough () {
		Boot ();
		Open (Const.FOOT_WASH, Wash);
		// Expected bar values: soap about 0.18, sponge 0.25, first shower 0.51, after gel 0.61,
		// second shower 0.81, towel 1.0. The shower is dragged by its handle along the stops Below
		// each foot.
		Drag ("Soap", 15, Foot1, Foot2);
		Assert.True (Host.Until (() => Armed ("Sponge"), 2));
		Assert.InRange (Fill (), 0.17f, 0.19f);
		Drag ("Sponge", 15, Foot1, Foot2);
		Assert.True (Host.Until (() => Armed ("Handle"), 2));
		Assert.InRange (Fill (), 0.24f, 0.26f);
		Drag ("Handle", 25, Foot1 + Below, Foot2 + Below);
		Assert.False (Find ("Handle").activeSelf);
		Assert.True (Host.Until (() => Armed ("Gel"), 2));
		Assert.InRange (Fill (), 0.5f, 0.52f);
		Drag ("Gel", 5, Foot1);
		Assert.True (Find ("MassageAnimation").activeSelf);
		// Gel starts the massage. The bar moves during it, and within the next seconds Bubble1
		// carries the WaterBubble tag and Handle returns for a second rinse.
		Host.Seconds (1);
		Assert.InRange (Fill (), 0.6f, 0.62f);
		Host.Seconds (5);
		Assert.Equal ("WaterBubble", Find ("Bubble1").tag);
		Assert.True (Host.Until (() => Find ("Handle").activeSelf, 7));
		Drag ("Handle", 25, Foot1 + Below, Foot2 + Below);
		Assert.True (Host.Until (() => Armed ("Towel"), 2));
		Assert.InRange (Fill (), 0.8f, 0.82f);
		Drag ("Towel", 25, Foot1, Foot2);
		Assert.True (Host.Until (() => Find ("NextButton").GetComponent<Button> ().interactable, 2));
		Assert.Equal (1f, Fill ());
		// A finished wash hides the bar, unlocks level 2 and leaves DONE_WITH_TOOL at 0.
		Assert.False (Find ("Bar").activeSelf);
		Assert.Equal (2, Pref (Const.LEVEL_UNLOCKED));
		Assert.Equal (0, Pref (Const.DONE_WITH_TOOL));
	}

	static readonly string[] NailNames = { "FirstNail", "SecondNail", "ThirdNail", "FourthNail", "FifthNail", "FirstNail1", "SecondNail1", "ThirdNail1", "FourthNail1", "FifthNail1" };

	/// <summary>
	/// Nail i sits at x = 2i - 9, y = 3, so the ten nails run from x = -9 to x = 9, two units
	/// apart.
	/// </summary>
	static Vector3 Nail (int i) {
		return new Vector3 (2 * i - 9, 3);
	}

	/// <summary>The smelly foot scene: ten nails above two feet, the tools resting below them.</summary>
	static void Smelly () {
		GameObject bar = Bar ().gameObject;
		GameObject[] nails = new GameObject[10];
		for (int i = 0; i < 10; i++)
			nails [i] = Sprite (NailNames [i], Nail (i).x, 3, 0, true);
		// The brush arms the cotton bud handle. The bud is created under that handle, starts
		// disabled, holds the ten nails and then arms the first cream. Each foot arms Cream1,
		// Cream2, Tissue, HandleSpray and PowderHandle in turn, the same order in which the test
		// drags them.
		NailBrush brush = Tool<MoveTool> ("Brush", -4, -6, true).gameObject.AddComponent<NailBrush> ();
		brush.pipet = new Sprite { name = "pipet" };
		brush.kapiSprite = new Sprite { name = "brush" };
		brush.NextLvlImg = bar;
		brush.ActivateNext = Tool<MoveTool> ("CottonBudHandle", -2, -6, false).gameObject;
		CottonBudScript bud = Sprite ("CottonBud", -2, -4, 1, true, brush.ActivateNext.transform).AddComponent<CottonBudScript> ();
		bud.enabled = false;
		bud.cleanSpeed = 0.1f;
		bud.FeetNailsWhite = nails;
		bud.NextLvlImg = bar;
		GameObject[] creams = { Tool<MoveTool> ("Cream", 0, -6, false).gameObject, Tool<MoveTool> ("Cream1", 2, -6, false).gameObject, Tool<MoveTool> ("Cream2", 4, -6, false).gameObject };
		foreach (GameObject cream in creams)
			cream.tag = "Cream";
		bud.ActivateNext = creams [0];
		MoveTool spray = Tool<MoveTool> ("HandleSpray", 8, -6, false);
		spray.ShowerEffect = Put ("SprayEffect", 8, -6, null, false);
		spray.ShowerEffect.AddComponent<ParticleSystem> ();
		Sprite ("Spray", 8, -4, 1, true, spray.transform);
		GameObject powder = Put ("PowderHandle", 10, -6);
		powder.AddComponent<BlinkAnimation> ().enabled = false;
		Tool<MoveTool> ("Powder", 10, -6, false, powder.transform);
		GameObject[] feet = { Sprite ("Foot1", 0, 0, 1, true), Sprite ("Foot2", 3, 0, 1, true) };
		// Cream, powder and spray marks come in per-foot pairs; CreamOnFoot2, PowderOnFoot and
		// SprayOnFeet each take the entry at the foot's own index.
		GameObject[] cream0 = Pair ("CreamOnFoot", 1, false), cream1 = Pair ("Cream1OnFoot", 1, false), cream2 = Pair ("Cream2OnFoot", 1, false);
		GameObject[] powders = Pair ("PowderOnFoot", 0, true), sprays = Pair ("SprayOnFoot", 0, false);
		GameObject massage = Put ("MassageAnimation", 0, 0, null, false), next = Next ().gameObject;
		Tool<MoveTool> ("Tissue", 6, -6, false);
		for (int i = 0; i < 2; i++) {
			SmellyFeetColider foot = feet [i].AddComponent<SmellyFeetColider> ();
			foot.cleaningSpeed = 0.05f;
			foot.MassageAnim = massage;
			foot.FirstToolToActivate = creams [1];
			foot.SecondToolToActivate = creams [2];
			foot.ThirdToolToActivate = Find ("Tissue");
			foot.FourthToolToActivate = spray.gameObject;
			foot.FifthToolToActivate = powder;
			foot.CreamOnFeet = cream0;
			foot.CreamOnFeet1 = cream1;
			foot.CreamOnFeet2 = cream2;
			foot.CreamOnFoot2 = cream2 [i];
			foot.PowderOnFeet = powders;
			foot.PowderOnFoot = powders [i];
			foot.SprayOnFeet = sprays [i];
			foot.Next = next;
			foot.NextLvlImg = bar.GetComponent<Image> ();
			foot.FeetColliders = feet;
		}
	}

	/// <summary>
	/// Returns the ten nail positions shifted by offset, for use as Drag stops.
	/// </summary>
	static Vector3[] Nails (Vector3 offset) {
		Vector3[] stops = new Vector3[10];
		for (int i = 0; i < 10; i++)
			stops [i] = Nail (i) + offset;
		return stops;
	}

	[Fact]
	public void SmellyFootPlaysThrough () {
		Boot ();
		Open (Const.SMELLY_FOOT, Smelly);
		// Brushing all ten nails hides the brush and raises the bar to about 0.135. The bud at the
		// Below stops brings it to about 0.26, and each cream adds an eighth: 0.375, 0.5, 0.625.
		Drag ("Brush", 3, Nails (Vector3.zero));
		Assert.True (Host.Until (() => Armed ("CottonBudHandle"), 2));
		Assert.InRange (Fill (), 0.125f, 0.145f);
		Assert.False (Find ("Brush").activeSelf);
		Drag ("CottonBudHandle", 12, Nails (Below));
		Assert.True (Host.Until (() => Armed ("Cream"), 2));
		Assert.InRange (Fill (), 0.25f, 0.27f);
		string[] creams = { "Cream", "Cream1", "Cream2", "Tissue" };
		float[] steps = { 0.375f, 0.5f, 0.625f };
		for (int i = 0; i < 3; i++) {
			Drag (creams [i], 3, Foot1);
			Assert.True (Host.Until (() => Armed (creams [i + 1]), 15));
			Assert.InRange (Fill (), steps [i], steps [i] + 0.015f);
		}
		// After the three creams, Cream2OnFoot1 ends at alpha 0.45, compared to three decimal
		// places.
		Assert.Equal (0.45f, Find ("Cream2OnFoot1").GetComponent<SpriteRenderer> ().color.a, 3);
		Drag ("Tissue", 10, Foot1, Foot2);
		Assert.True (Host.Until (() => Armed ("HandleSpray"), 2));
		// The tissue brings the bar to 0.75, spraying both feet from below brings it to 0.8, and
		// then the powder is armed.
		Assert.InRange (Fill (), 0.75f, 0.765f);
		Drag ("HandleSpray", 3, Foot1 + Below, Foot2 + Below);
		Assert.True (Host.Until (() => Armed ("Powder"), 10));
		Assert.InRange (Fill (), 0.8f, 0.815f);
		Drag ("Powder", 20, Foot1, Foot2);
		// Once the powder is done, PowderOnFoot1 is nearly transparent and PowderOnFoot2 is
		// inactive, the bar is hidden and level 3 is unlocked.
		Assert.True (Host.Until (() => Find ("NextButton").GetComponent<Button> ().interactable, 5));
		Assert.InRange (Find ("PowderOnFoot1").GetComponent<SpriteRenderer> ().color.a, 0, 0.1f);
		Assert.False (Find ("PowderOnFoot2").activeSelf);
		Assert.False (Find ("Bar").activeSelf);
		Assert.Equal (3, Pref (Const.LEVEL_UNLOCKED));
	}

	[Fact]
	public void LockedToolsStayPutAndTheFirstFootDoneOnlyArms () {
		Boot ();
		Open (Const.FOOT_WASH, Wash);
		// The sponge is not armed yet, so a drag leaves it at its rest point and applies no soap.
		Drag ("Sponge", 5, Foot1);
		Assert.Equal (new Vector3 (-2, -6), Find ("Sponge").transform.position);
		Assert.Equal (0f, Find ("SoapOnFoot0").GetComponent<SpriteRenderer> ().color.a);

		// After a 3-step drag the soap is back at rest. Fifteen steps on one foot only set
		// DONE_WITH_TOOL to 1; the bar stays at 0 and the sponge stays unarmed even after 20
		// frames.
		Drag ("Soap", 3, Foot1);
		Assert.Equal (new Vector3 (-4, -6), Find ("Soap").transform.position);
		Drag ("Soap", 15, Foot1);
		Assert.Equal (1, Pref (Const.DONE_WITH_TOOL));
		Host.Frames (20);
		Assert.Equal (0f, Fill ());
		Assert.False (Armed ("Sponge"));
		// Finishing the second foot deactivates the soap at once. The bar reaches 0.17 to 0.19 and
		// the sponge is armed and blinking only within the next two seconds, with DONE_WITH_TOOL
		// reset to 0.
		Drag ("Soap", 15, Foot2);
		Assert.False (Find ("Soap").activeSelf);
		Assert.False (Armed ("Sponge"));
		Assert.True (Fill () < 0.17f);
		Assert.True (Host.Until (() => Armed ("Sponge"), 2));
		Assert.InRange (Fill (), 0.17f, 0.19f);
		Assert.Equal (0, Pref (Const.DONE_WITH_TOOL));
		Assert.True (Find ("Sponge").GetComponent<BlinkAnimation> ().enabled);
	}

	[Fact]
	public void ANailCountsOnceHoweverLongTheToolStaysOnIt () {
		Boot ();
		Open (Const.SMELLY_FOOT, Smelly);
		Vector3[] nails = Nails (Vector3.zero);
		// Stop 9 repeats nail 0, so 40 steps touch nine distinct nails and revisit one. The bar
		// stays at 0 and the bud handle is not armed until a drag to nail 9 completes the set.
		nails [9] = nails [0];
		Drag ("Brush", 40, nails);
		Assert.False (Armed ("CottonBudHandle"));
		Assert.Equal (0f, Fill ());
		Drag ("Brush", 3, Nail (9));
		Assert.True (Host.Until (() => Armed ("CottonBudHandle"), 2));
	}
}
