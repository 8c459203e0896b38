using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app anew, as a player who installs it: PlayerPrefs empty, the settings not yet
/// read, no AdWrapper kept from an earlier test, and what the game prints caught in the log. Frames,
/// touches, pause and resume go through the engine stand-in's host, as the example does.
/// </summary>
public abstract class GameTest {
	readonly StringWriter output = new StringWriter();
	protected MainController controller;

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		typeof(ApplicationSettings).GetField("isSettingsLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		ForgetAdWrapper();
		Input.touching = false;
		Application.hasQuit = false;
		Console.SetOut(output);
	}

	protected string Log {
		get { return output.ToString(); }
	}
	protected int Count(string iText) {
		return Regex.Matches(Log, Regex.Escape(iText)).Count;
	}
	protected static float Age {
		get { return PlayerPrefs.GetFloat("EggAge", 0); }
	}
	protected static float Heat {
		get { return PlayerPrefs.GetFloat("EggHeatDuration", 0); }
	}

	protected static void Frames(float iSeconds) {
		for (int i = 0; i < iSeconds * 60; ++i) {
			Host.RunFrame(1 / 60f);
		}
	}
	protected static void Touch(Vector3 iAt, bool iTouching) {
		Input.mousePosition = iAt;
		Input.touching = iTouching;
		Host.RunFrame(1 / 60f);
	}
	protected static void Tap(Vector3 iAt) {
		Touch(iAt, true);
		Touch(iAt, false);
	}
	// Starts the game and waits out the birthday popup.
	protected void StartGame() {
		controller = Scene.Load();
		Frames(3.5f);
	}
	// Drags back and forth over the egg, 100 pixels a frame, then lifts the finger: every frame after
	// the first counts as a rub.
	protected static void Rub(int iFrames) {
		for (int i = 0; i < iFrames; ++i) {
			Touch(Scene.egg + new Vector3(i % 2 * 100 - 50, 0, 0), true);
		}
		Touch(Scene.egg, false);
	}

	// The app's one AdWrapper goes, so that the next one to wake is the first.
	static void ForgetAdWrapper() {
		for (AdWrapper kept = UnityEngine.Object.FindObjectOfType<AdWrapper>(); kept != null; kept = UnityEngine.Object.FindObjectOfType<AdWrapper>()) {
			UnityEngine.Object.Destroy(kept.gameObject);
		}
		typeof(AdWrapper).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}
	// Starts the app anew with an AdWrapper alone, set up as its scene would hold it.
	protected static AdWrapper LoadAdWrapper(bool iFullscreen, string iInterstitialId, string iBannerId) {
		ForgetAdWrapper();
		AdWrapper ads = null;
		Host.LoadScene(() => {
			ads = new GameObject("AdWrapper").AddComponent<AdWrapper>();
			ads.hasFullscreenBanner = iFullscreen;
			ads.kAdMobInterstitialAndroidID = iInterstitialId;
			ads.kAdMobBannerAndroidID = iBannerId;
		});
		return ads;
	}
}
