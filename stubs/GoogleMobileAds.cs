// A plain stand-in for the AdMob plug-in (GoogleMobileAds.Api), which can't be had here: no ad network
// is reached. An ad whose unit id is empty fails to load; any other loads at once. A banner shows as
// soon as it has loaded, and a shown interstitial is closed by its viewer at once.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public enum AdPosition {
		Top,
		Bottom
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	// No ad network reads a request here, so the builder keeps none of its tags.
	public class AdRequest {
		public readonly List<string> TestDevices = new List<string>();

		public class Builder {
			public Builder TagForChildDirectedTreatment(bool iValue) {
				return this;
			}
			public Builder AddExtra(string iKey, string iValue) {
				return this;
			}
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string iAdUnitId) {
			adUnitId = iAdUnitId;
		}
		public void LoadAd(AdRequest iRequest) {
			if (adUnitId == String.Empty) {
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
				return;
			}
			loaded = true;
			Console.WriteLine("Interstitial " + adUnitId + " loaded");
		}
		public bool IsLoaded() {
			return loaded;
		}
		public void Show() {
			Console.WriteLine("Interstitial " + adUnitId + " shown");
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
		public void Destroy() {
			loaded = false;
		}
	}

	public class BannerView {
		readonly string adUnitId;
		readonly AdPosition position;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdLoaded;
		// No one taps a banner here, so none is ever closed.
		public event EventHandler<EventArgs> OnAdClosed {
			add {
			}
			remove {
			}
		}

		public BannerView(string iAdUnitId, AdSize iSize, AdPosition iPosition) {
			adUnitId = iAdUnitId;
			position = iPosition;
		}
		public void LoadAd(AdRequest iRequest) {
			if (adUnitId == String.Empty) {
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
				return;
			}
			Console.WriteLine("Banner " + adUnitId + " shows at the " + position);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public void Hide() {
			Console.WriteLine("Banner " + adUnitId + " hidden");
		}
		public void Destroy() {
		}
	}
}
