using UnityEngine;
using Xunit;

/// <summary>
/// The ads' jobs: one AdWrapper for the app, ShowBanner, HideBanner and the ad events.
/// </summary>
public class AdWrapperTests : GameTest {
	[Fact]
	public void OneAdWrapperAcrossSceneLoads() {
		Scene.Load();
		AdWrapper first = Object.FindObjectOfType<AdWrapper>();
		Scene.Load();
		Assert.Same(first, Object.FindObjectOfType<AdWrapper>());
		// Scene fills each string field with its own name, so that name is the unit id. Two scene
		// loads still print one load line.
		Assert.Equal(1, Count("Interstitial kAdMobInterstitialAndroidID loaded"));
		Assert.DoesNotContain("Banner", Log);

		LoadAdWrapper(false, "interstitial", "banner");
		Assert.Contains("Banner banner shows at the Top", Log);
		Assert.DoesNotContain("Interstitial interstitial", Log);
	}

	[Fact]
	public void ShowBanner() {
		AdWrapper ads = LoadAdWrapper(true, "", "banner");
		ads.kAdMobInterstitialAndroidID = "interstitial";
		// The interstitial id is set after Awake. The first call returns false and logs both the
		// interstitial's load and the banner.
		Assert.False(ads.ShowBanner());
		Assert.Contains("Interstitial interstitial loaded", Log);
		Assert.Contains("Banner banner shows at the Top", Log);
		Assert.True(ads.ShowBanner());
		Assert.DoesNotContain("Interstitial interstitial shown", Log);
		Assert.Equal(1, Count("Banner banner shows"));

		ads.HideBanner();
		Assert.True(ads.ShowBanner());
		Assert.Contains("Interstitial interstitial shown", Log);
	}

	[Fact]
	public void ShowBannerWithoutAdUnitIdsShowsNothing() {
		AdWrapper ads = LoadAdWrapper(true, "", "");
		Assert.False(ads.ShowBanner());
		Assert.DoesNotContain("show", Log);
	}

	[Fact]
	public void HideBanner() {
		AdWrapper ads = LoadAdWrapper(false, "", "banner");
		Assert.True(ads.IsDisplayingSmallBanner());
		ads.HideBanner();
		Assert.Contains("Banner banner hidden", Log);
		Assert.False(ads.IsDisplayingSmallBanner());
		Assert.False(ads.ShowBanner());
		// Showing after hiding loads the banner anew, so it shows twice.
		Assert.Equal(2, Count("Banner banner shows"));
	}

	[Fact]
	public void AdEvents() {
		LoadAdWrapper(true, "", "");
		Assert.Contains("AdMob Interstitial Failed to load!", Log);

		AdWrapper ads = LoadAdWrapper(true, "interstitial", "");
		Assert.True(ads.ShowBanner());
		Assert.Contains("AdMob Interstitial Did Finish!", Log);
		Assert.Equal(2, Count("Interstitial interstitial loaded"));
		Assert.True(ads.ShowBanner());

		ads = LoadAdWrapper(false, "", "");
		Assert.Contains("AdMob Banner Failed to load!", Log);
		Assert.False(ads.IsDisplayingSmallBanner());
		ads.kAdMobBannerAndroidID = "banner";
		ads.ShowBanner();
		Assert.Contains("AdMob Banner Loaded!", Log);
		Assert.True(ads.IsDisplayingSmallBanner());
	}
}
