/*
 * Tests for small effect scripts: a tool's pulse that a press stops, a button's hit threshold, a
 * particle material picked from a list, objects that stop or remove themselves after timed delays,
 * and the Animator trigger that end effects set from the scene and a pref. Objects are made in
 * Host.Build after Boot, or in a builder handed to Open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest {
	[Fact]
	public void EffectsPulseSetUpAndEndThemselves () {
		Boot ();
		GameObject tool = null, button = null, particles = null, splash = null;
		Material[] materials = { new Material { name = "a" }, new Material { name = "b" } };
		Host.Build (() => {
			tool = Scenes.Obj ("Soap");
			tool.AddComponent<BoxCollider2D> ();
			tool.AddComponent<BlinkAnimation> ();
			tool.AddComponent<MoveTool> ();
			button = Scenes.Obj ("Level");
			button.AddComponent<Image> ();
			button.AddComponent<ButtonAlpha> ();
			particles = Scenes.Obj ("Particles");
			particles.AddComponent<ParticleSystem> ().Play ();
			particles.AddComponent<Renderer> ();
			particles.AddComponent<ChangeParticleMat> ().myMaterials = materials;
			particles.AddComponent<Destroyer> ();
			splash = Scenes.Obj ("MassageAnimation");
			splash.AddComponent<DisablorObj> ();
		});
		float least = 1, most = 1;
		// 150 frames at 0.02 s are 3 s of pulsing; least and most start at 1, so a scale that
		// never moved would stay at 1.
		for (int i = 0; i < 150; i++) {
			Host.Frame ();
			least = System.Math.Min (least, tool.transform.localScale.x);
			most = System.Math.Max (most, tool.transform.localScale.x);
		}
		Assert.InRange (most, 1.25f, 1.26f);
		Assert.InRange (least, 0.74f, 0.75f);
		// A press on the tool stops the pulse: the scale is exactly one a frame later and stays
		// there for 10 more frames.
		Host.Press (tool.transform.position);
		Host.Frame ();
		Assert.Equal (Vector3.one, tool.transform.localScale);
		Host.Frames (10);
		Assert.Equal (Vector3.one, tool.transform.localScale);

		Assert.Equal (0.7f, button.GetComponent<Image> ().alphaHitTestMinimumThreshold);
		Assert.Contains (particles.GetComponent<Renderer> ().material, materials);
		// These bounds are on Time.time, the total of all frames run; at least 162 frames (3.24 s)
		// have passed here, so the particles stop near 5 s overall, then the object goes near 10 s
		// and the splash near 15 s, each within 2.5 frames.
		Assert.True (Host.Until (() => !particles.GetComponent<ParticleSystem> ().isPlaying, 5));
		Assert.InRange (Time.time, 5, 5.05f);
		Assert.True (Host.Until (() => Find ("Particles") == null, 6));
		Assert.InRange (Time.time, 10, 10.05f);
		Assert.True (Host.Until (() => Find ("MassageAnimation") == null, 6));
		Assert.InRange (Time.time, 15, 15.05f);
	}

	[Theory]
	[InlineData ("PedicureScene", 0, "Down")]
	[InlineData ("FishSpaScene", 0, "Up")]
	[InlineData ("PedicureScene", 1, "Up")]
	[InlineData ("FishSpaScene", 1, "Down")]
	public void NailPolishEndEffectGoesUpOrDownBySceneAndFlag (string scene, int backEffect, string trigger) {
		// The pref is set before the scene opens; the data shows that a flag of 0 gives Down in
		// the pedicure scene and Up in the fish spa scene, and 1 swaps them.
		PlayerPrefs.SetInt (Const.FISH_SPA_BACK_EFFECT, backEffect);
		Open (scene, () => {
			GameObject effect = Scenes.Obj ("NailPolishEffect");
			effect.AddComponent<Animator> ();
			effect.AddComponent<NailPolishEffectEnd> ();
		});
		// Exactly one trigger, set once during the first frame.
		Assert.Equal (new [] { trigger }, Host.Triggers (Find ("NailPolishEffect").GetComponent<Animator> ()));
	}

	[Fact]
	public void WhirlpoolEndEffectIsKeptThroughALoadGoingDown () {
		Open (Const.FOOT_WASH, () => {
			GameObject whirlpool = Scenes.Obj ("WhirpoolEnd");
			whirlpool.AddComponent<Animator> ();
			whirlpool.AddComponent<WhirpoolEndEffect> ();
		});
		// The whirlpool made only for the foot wash scene is still there after this load and has
		// received Down.
		Open (Const.SMELLY_FOOT);
		Assert.Equal (new [] { "Down" }, Host.Triggers (Find ("WhirpoolEnd").GetComponent<Animator> ()));
	}
}
