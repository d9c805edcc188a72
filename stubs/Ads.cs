// Stand-in for the ad network SDKs (GoogleMobileAds.Api, AudienceNetwork, Heyzap): no network is
// reached and none fills unless a test calls Host.Fill; then the load callbacks fire as the SDK's
// would. Requests and shows write lines to the host log; Host.CloseAd closes the ad shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition {
		Bottom
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class Reward : EventArgs {
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool requested, shown, destroyed;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Host.Log.Add ("AdMob request " + adUnitId);
			requested = true;
		}

		public bool IsLoaded () {
			return requested && !shown && !destroyed && Host.fills.Contains ("AdMob");
		}

		public void Show () {
			Host.Log.Add ("AdMob show " + adUnitId);
			shown = true;
			Host.closeShownAd = () => OnAdClosed?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy () {
			destroyed = true;
		}
	}

	public class BannerView {
		readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView (string adUnitId, AdSize size, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Host.Log.Add ("AdMob request banner " + adUnitId);
		}

		public void Show () {
			Host.Log.Add ("AdMob banner show");
		}

		public void Hide () {
			Host.Log.Add ("AdMob banner hide");
		}
	}

	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd (AdRequest request, string adUnitId) {
			Host.Log.Add ("AdMob request rewarded " + adUnitId);
		}

		public bool IsLoaded () {
			return false;
		}

		public void Show () {
		}
	}
}

namespace AudienceNetwork {
	public delegate void FBInterstitialAdBridgeCallback ();

	public class InterstitialAd {
		internal static readonly List<InterstitialAd> requested = new List<InterstitialAd> ();
		readonly string placementId;
		bool loaded;

		public FBInterstitialAdBridgeCallback interstitialAdDidLoad;
		public FBInterstitialAdBridgeCallback interstitialAdDidClose;

		public InterstitialAd (string placementId) {
			this.placementId = placementId;
		}

		public void Register (GameObject gameObject) {
		}

		public void LoadAd () {
			Host.Log.Add ("AudienceNetwork request " + placementId);
			requested.Add (this);
			LoadAll ();
		}

		/// <summary>While the network fills, every requested ad loads and gets its load callback once.</summary>
		internal static void LoadAll () {
			if (!Host.fills.Contains ("AudienceNetwork"))
				return;
			foreach (InterstitialAd ad in requested.ToArray ())
				if (!ad.loaded) {
					ad.loaded = true;
					ad.interstitialAdDidLoad?.Invoke ();
				}
		}

		public void Show () {
			Host.Log.Add ("AudienceNetwork show " + placementId);
			Host.closeShownAd = () => interstitialAdDidClose?.Invoke ();
		}

		public void Dispose () {
			requested.Remove (this);
		}
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int options) {
			Host.Log.Add ("Heyzap start " + publisherId);
		}
	}

	public static class HZInterstitialAd {
		public delegate void AdDisplayListener (string adState, string adTag);

		static AdDisplayListener listener;

		public static void SetDisplayListener (AdDisplayListener displayListener) {
			listener = displayListener;
		}

		public static bool IsAvailable () {
			return Host.fills.Contains ("Heyzap");
		}

		public static void Show () {
			Host.Log.Add ("Heyzap show interstitial");
			Host.closeShownAd = () => listener?.Invoke ("hide", "");
		}
	}

	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener (string adState, string adTag);

		internal static AdDisplayListener listener;

		public static void SetDisplayListener (AdDisplayListener displayListener) {
			listener = displayListener;
		}

		public static void Fetch () {
			Host.Log.Add ("Heyzap fetch incentivized");
		}

		public static bool IsAvailable () {
			return Host.fills.Contains ("Heyzap");
		}

		public static void Show () {
			Host.Log.Add ("Heyzap show incentivized");
		}
	}
}
