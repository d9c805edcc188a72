/*
 * Tests for the advertisement, cross-promotion, store-link and reminder code that drive the game
 * through the GameTest helpers and Host, and check results mostly as lines in Host.Log: ad
 * requests, shows, plugin calls and opened links. Host.Fill readies a network before a show,
 * Host.CloseAd closes what is up, and Host.Answer scripts what a plugin class returns for a
 * method, taking the call's arguments as an object array. Overlay reads how far the AdOverlay
 * image has faded, which the tests expect at 0.9 while an ad is up and 0 once it is gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest {
	/// <summary>
	/// Class names that prefix the logged plugin calls, as in Plugin + ".showCrossAd(" + Activity +
	/// ", 100)".
	/// </summary>
	const string Plugin = "com.CrossPromotionUnity.ads.initialisation.CrossInterstitialAd";
	const string Dictionary = "com.CrossPromotionUnity.ads.button_dictionary.ButtonImageDictionary";
	const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";

	static AdvertisementManager Ads { get { return AdvertisementManager.instance; } }

	/// <summary>
	/// Reads the CanvasRenderer's alpha, so a fade still running gives its in-between value, not
	/// the target.
	/// </summary>
	static float Overlay () {
		return Find ("AdOverlay").GetComponent<Image> ().canvasRenderer.GetAlpha ();
	}

	/// <summary>
	/// Exact matches only; a count of 2 means the first request plus one more after a close.
	/// </summary>
	static int Count (string line) {
		return Host.Log.Count (l => l == line);
	}

	/// <summary>The plugin has count ads; ad i's button image is the byte i and its id 100 + i.</summary>
	static void PluginAds (int count) {
		Host.Answer (Dictionary, "getSize", a => count);
		// Arguments arrive boxed as int, so each is unboxed to int before the cast to byte; with
		// count 3 the images are {0}, {1}, {2} and the ids 100 to 102.
		Host.Answer (Dictionary, "getAdsButtonImage", a => new [] { (byte)(int)a [0] });
		Host.Answer (Dictionary, "getAdsID", a => 100L + (int)a [0]);
	}

	[Fact]
	public void AdsAreRequestedShownInOrderAndRequestedAgainAfterClose () {
		Boot ();
		Assert.Equal (0f, Overlay ());
		// Boot alone must have requested every network's ads before anything is shown.
		foreach (string request in new [] { "AdMob request admob-interstitial-1", "AdMob request admob-interstitial-3", "AdMob request banner admob-banner",
			"AudienceNetwork request facebook-interstitial-1", "AudienceNetwork request facebook-interstitial-3", "Heyzap start heyzap-publisher" })
			Assert.True (Logged (request), request);
		Ads.ShowAdMobBanner ();
		Assert.Equal ("AdMob banner show", Banner ());
		Ads.HideAdMobBanner ();
		Assert.Equal ("AdMob banner hide", Banner ());

		// Both networks are filled, so the next asserts show that AdMob wins and AudienceNetwork
		// is not shown.
		Host.Fill ("AdMob");
		Host.Fill ("AudienceNetwork");
		Ads.ShowEntranceInterstitial ();
		Assert.True (Logged ("AdMob show admob-interstitial-1"));
		Assert.False (Logged ("AudienceNetwork show facebook-interstitial-1"));
		Assert.Equal (0.9f, Overlay ());
		// After the close the overlay is still at 0.9 at 0.2 s and at 0 by 2.2 s, so it fades out
		// rather than dropping at once.
		Host.CloseAd ();
		Host.Seconds (0.2f);
		Assert.Equal (0.9f, Overlay ());
		Host.Seconds (2);
		Assert.Equal (0f, Overlay ());
		Assert.Equal (2, Count ("AdMob request admob-interstitial-1"));

		// No close follows this show; the overlay stays at 0.9 through the choose-level scene and
		// only reaches 0 after the start scene loads.
		Ads.ShowChooseLevelInterstitial ();
		Open (Const.CHOOSE_LVL);
		Host.Seconds (2);
		Assert.Equal (0.9f, Overlay ());
		Open (Const.START_SCENE);
		Host.Seconds (2);
		Assert.Equal (0f, Overlay ());

		// An incomplete result logs no reward line; only a complete one does.
		Host.HeyzapIncentivized ("incentivized_result_incomplete");
		Assert.False (Logged ("Heyzap - Tomas gave you a reward, be grateful"));
		Host.HeyzapIncentivized ("incentivized_result_complete");
		Assert.True (Logged ("Heyzap - Tomas gave you a reward, be grateful"));
	}

	[Theory]
	[InlineData ("AudienceNetwork", "AudienceNetwork show facebook-interstitial-2", "AudienceNetwork request facebook-interstitial-2")]
	[InlineData ("Heyzap", "Heyzap show interstitial", null)]
	[InlineData (null, Plugin + ".showCrossAd(" + Activity + ", -1)", null)]
	public void TheFirstNetworkThatFillsShowsAndACloseFadesTheOverlay (string network, string shown, string requestedAgain) {
		// One plugin ad gives the case with no filled network something to show, with id -1.
		PluginAds (1);
		Boot ();
		Host.Seconds (6);
		if (network != null)
			Host.Fill (network);
		Ads.ShowChooseLevelInterstitial ();
		// Exactly one line may contain "show", so no second network shows as well; a null
		// requestedAgain skips the re-request count.
		Assert.Single (Host.Log, l => l.Contains ("show"));
		Assert.Equal (shown, Host.Log.Single (l => l.Contains ("show")));
		Host.CloseAd ();
		Host.Seconds (2);
		Assert.Equal (0f, Overlay ());
		if (requestedAgain != null)
			Assert.Equal (2, Count (requestedAgain));
	}

	[Fact]
	public void ExitTriesHeyzapThenCrossPromotionAndNothingShowsWhenNothingFills () {
		Boot ();
		Host.Fill ("AdMob");
		// Only AdMob is filled, and the exit interstitial shows nothing, so AdMob is not one of
		// the networks it tries.
		Ads.ShowExitInterstitial ();
		Assert.DoesNotContain (Host.Log, l => l.Contains ("show"));
		Host.Fill ("Heyzap");
		Ads.ShowExitInterstitial ();
		Assert.Equal ("Heyzap show interstitial", Host.Log.Last ());
	}

	[Fact]
	public void CrossPromotionRotatesThePluginsAdsOnTheRegisteredButton () {
		// Counts getSize polls; the answer reports 0 ads for the first two polls and 3 from the
		// third on.
		int polls = 0;
		Boot ();
		Assert.True (Logged (Plugin + ".init(" + Activity + ", https://ads.example/cross-promotion.json, https://backup.example/cross-promotion.json)"));
		Open (Const.START_SCENE);
		Button button = Find ("CrossPromotionButton").GetComponent<Button> ();
		Host.Seconds (4.9f);
		Assert.False (Logged (Dictionary + ".getSize()"));
		Host.Answer (Dictionary, "getSize", a => ++polls < 3 ? 0 : 3);
		Host.Answer (Dictionary, "getAdsButtonImage", a => new [] { (byte)(int)a [0] });
		Host.Answer (Dictionary, "getAdsID", a => 100L + (int)a [0]);
		// Waits up to 4 s for the button; polls equal to 3 means it appeared on the first poll
		// that reported ads.
		Assert.True (Host.Until (() => button.gameObject.activeSelf, 4));
		Assert.Equal (3, polls);
		Assert.Equal (new byte[] { 0 }, Host.Bytes (button.image.sprite.texture));
		// One frame later the scale is off one, so the button shakes, and it is back at one after
		// 0.6 s.
		Host.Frame ();
		Assert.NotEqual (Vector3.one, button.transform.localScale);
		Host.Seconds (0.6f);
		Assert.Equal (Vector3.one, button.transform.localScale);
		Host.Click (button);
		Assert.True (Logged (Plugin + ".showCrossAd(" + Activity + ", 100)"));
		// Every 3 s the image moves to the next ad, 1 and 2, then wraps to 0 because there are 3.
		foreach (byte next in new byte[] { 1, 2, 0 }) {
			Host.Seconds (3);
			Assert.Equal (new byte[] { next }, Host.Bytes (button.image.sprite.texture));
		}
		// Back on ad 0, a click shows id 100 again, making it the second such line.
		Host.Click (button);
		Assert.Equal (2, Count (Plugin + ".showCrossAd(" + Activity + ", 100)"));
		Ads.ShowCrossPromotion ();
		// The direct call passes -1 rather than the id of the ad on the button.
		Assert.Equal (Plugin + ".showCrossAd(" + Activity + ", -1)", Host.Log.Last ());
	}

	[Fact]
	public void RateMoreAppsAndShareUseTheStoreLinks () {
		// Only EXTRA_TEXT is answered; the test expects the other putExtra below to log a null
		// key.
		Host.Answer ("android.content.Intent", "EXTRA_TEXT", a => "android.intent.extra.TEXT");
		Boot ();
		Open (Const.START_SCENE);
		RateMe rate = Find ("RateMe").GetComponent<RateMe> ();
		Click ("MenuButton");
		Click ("RateButton");
		Assert.Equal ("OpenURL https://play.google.com/store/apps/details?id=com.example.foot.game", Host.Log.Last ());
		Click ("MoreAppsButton");
		Assert.Equal ("OpenURL https://play.google.com/store/apps/developer?id=Example+Game+Studio", Host.Log.Last ());
		Click ("ShareButton");
		Assert.True (Logged ("android.content.Intent.putExtra(null, Foot Game)"));
		Assert.True (Logged ("android.content.Intent.putExtra(android.intent.extra.TEXT, https://play.google.com/store/apps/details?id=com.example.foot.game)"));
		Assert.Equal (Activity + ".startActivity(android.content.Intent)", Host.Log.Last ());

		// Changing Store on the live RateMe switches both links without reloading the scene.
		rate.Store = RateMe.SelectStore.Amazon_Store;
		Click ("RateButton");
		Assert.Equal ("OpenURL http://www.amazon.com/gp/mas/dl/android?p=com.example.foot.game", Host.Log.Last ());
		Click ("MoreAppsButton");
		Assert.Equal ("OpenURL http://www.amazon.com/gp/mas/dl/android?p=com.example.foot.game&showAll=1", Host.Log.Last ());
		rate.Store = RateMe.SelectStore.App_Store;
		// Only lines after this mark are checked, so the earlier OpenURL lines do not count.
		int lines = Host.Log.Count;
		Click ("RateButton");
		Click ("MoreAppsButton");
		Assert.DoesNotContain (Host.Log.Skip (lines), l => l.StartsWith ("OpenURL"));
	}

	[Fact]
	public void ReminderIsScheduledOnStart () {
		Boot ();
		// Scheduled during Boot alone, with no scene opened after it.
		Assert.True (Logged ("com.myawesomenotifications.AlarmReceiver.setNotificationWithThreeDayRepetition(Foot Game, Your feet miss their care. Come back and pamper them!, " + Activity + ")"));
	}
}
