/*
 * These tests drive the egg game's controller through its scene, feeding saved preferences,
 * frames, taps, rubs and pause/resume to it, then checking animations, sounds, labels, popups,
 * tutorial flags, ads, notifications and the log. Age and heat are kept in seconds, and most tests
 * start from a fresh load, so PlayerPrefs set before Scene.Load decide the starting state. Several
 * tests change PlayerPrefs between frames or pauses to check what the controller reads back on the
 * next frame or resume.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The egg's jobs, each through the example's scene, then the rules that they rest on.
/// </summary>
public class MainControllerTests : GameTest {
	/// <summary>
	/// Looked up on every access, so it reflects the animations playing at the moment of each
	/// assert.
	/// </summary>
	Animation GuiAnimation {
		get { return controller.gui.GetComponent<Animation>(); }
	}

	[Fact]
	public void StartUp() {
		// A saved notification ID makes the load cancel that reminder and store -1 in its place.
		PlayerPrefs.SetInt("NotificationID", 7);
		controller = Scene.Load();
		Host.RunFrame(1 / 60f);
		Assert.True(GuiAnimation.IsPlaying("dragon_idle") && GuiAnimation.IsPlaying("background_idle") && GuiAnimation.IsPlaying("thermometerIdle3"));
		Assert.True(controller.musicSoundSource.loop && controller.sunGlimmerSoundSource.loop && controller.heartbeatSoundSource.loop && controller.windSoundSource.loop);
		Assert.False(controller.buyPopup.activeSelf || controller.tutorial1[0].activeSelf || controller.tutorial2.activeSelf || controller.tutorial3.activeSelf);
		Assert.Contains("Notification 7 cancelled", Log);
		Assert.Equal(-1, PlayerPrefs.GetInt("NotificationID", 0));
		Assert.True(controller.birthdayPopup.activeSelf);
		// A one-day-old egg sets these three digit offsets and opens the birthday popup on its
		// first frame.
		Assert.Equal(new[] { 0.2f, 0.7f, 0f }, controller.birthdayDigits.Select(d => d.material.mainTextureOffset.x));
		Assert.Contains("Flurry event: OnBirthdayNotificationShow (Age: 1)", Log);
		Assert.Contains("DAY 1", GUI.labels);
	}

	[Fact]
	public void BirthdayDigitsHideLeadingZerosAtTheRight() {
		// At 264 days, only the third digit stays enabled.
		PlayerPrefs.SetFloat("EggAge", 264 * 86400f);
		controller = Scene.Load();
		Host.RunFrame(1 / 60f);
		Assert.Equal(new[] { false, false, true }, controller.birthdayDigits.Select(d => d.enabled));
		Assert.Equal(0.6f, controller.birthdayDigits[2].material.mainTextureOffset.x);
	}

	[Fact]
	public void BirthdayPopup() {
		controller = Scene.Load();
		Frames(1);
		// Taps and rubs while the birthday popup is open are swallowed: options stay shut and heat
		// stays zero until it closes after about 1.85 s.
		Tap(Scene.optionsButton);
		Rub(10);
		Frames(1.75f);
		Assert.True(controller.birthdayPopup.activeSelf);
		Assert.DoesNotContain("Options_Show", Log);
		Assert.Equal(0, Heat);
		Frames(0.1f);
		Assert.False(controller.birthdayPopup.activeSelf);
	}

	[Fact]
	public void RubbingTheEgg() {
		StartGame();
		Touch(Scene.egg, true);
		for (int i = 1; i <= 60; ++i) {
			// Alternating between x and x+100 makes each step a 100-unit drag over the egg. Sixty
			// of them give about 4000 s of heat and bring the shell alpha to about one half.
			Touch(Scene.egg + new Vector3(i % 2 * 100, 0, 0), true);
		}
		Assert.InRange(Heat, 3998, 4000);
		Assert.InRange(controller.eggShell.material.color.a, 0.5f, 0.51f);
		Assert.True(GuiAnimation.IsPlaying("eggrub"));
		Touch(Scene.egg, false);
		Assert.False(GuiAnimation.IsPlaying("eggrub"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial1Enabled", 1));

		// After further rubbing, heat ends at 14400 s, the sunray fades in within a second, and
		// tutorial 1 is marked done.
		Rub(200);
		Assert.InRange(Heat, 14399, 14400);
		Frames(1);
		Assert.True(controller.sunray[0].material.color.a > 0.9f);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial1Enabled", 1));
	}

	[Fact]
	public void RubbingNeedsLongDragsOverTheEgg() {
		StartGame();
		for (int i = 0; i < 30; ++i) {
			// Drags of 50 units over the egg and drags of 100 units away from it both add no heat.
			Touch(Scene.egg + new Vector3(i % 2 * 50, 0, 0), true);
		}
		for (int i = 0; i < 30; ++i) {
			Touch(new Vector3(100 + i % 2 * 100, 200, 0), true);
		}
		Assert.Equal(0, Heat);
	}

	[Fact]
	public void GrowthAndHatching() {
		// Half a second short of one day, with 60 s of heat: one second of frames pushes age past
		// 86400 s and the label to DAY 2, while heat drops by about a second.
		PlayerPrefs.SetFloat("EggAge", 86400 - 0.5f);
		PlayerPrefs.SetFloat("EggHeatDuration", 60);
		controller = Scene.Load();
		Frames(1);
		Assert.InRange(Age, 86400.4f, 86401.6f);
		Assert.InRange(Heat, 57.9f, 59.1f);
		Assert.Contains("DAY 2", GUI.labels);

		// At 270 days the dragon replaces the egg, timer bar and bottom GUI, and the day label
		// goes.
		PlayerPrefs.SetFloat("EggAge", 270 * 86400f);
		Host.RunFrame(1 / 60f);
		Assert.True(controller.dragon.activeSelf);
		Assert.False(controller.egg.activeSelf || controller.timerBar.activeSelf || controller.bottomGUI.activeSelf);
		Assert.DoesNotContain(GUI.labels, l => l.StartsWith("DAY"));
	}

	[Fact]
	public void TimeAwayAddsNoMoreAgeThanTheHeatLeft() {
		PlayerPrefs.SetFloat("EggHeatDuration", 3 * 3600);
		// Five hours away with three hours of heat: age grows by only 3 × 3600 s and heat ends at
		// zero.
		PlayerPrefs.SetString("LastHeatTime", DateTime.UtcNow.AddHours(-5).ToString());
		controller = Scene.Load();
		Host.RunFrame(1 / 60f);
		Assert.Equal(3 * 3600, Age);
		Assert.Equal(0, Heat);

		PlayerPrefs.SetFloat("EggHeatDuration", 3600);
		// Twenty minutes away with 3600 s of heat adds 1200 s of age and leaves 3600 − 1200 = 2400
		// s of heat.
		PlayerPrefs.SetString("LastHeatTime", DateTime.UtcNow.AddMinutes(-20).ToString());
		Host.Pause(true);
		Host.Pause(false);
		Assert.InRange(Age, 3 * 3600 + 1200, 3 * 3600 + 1201);
		Assert.InRange(Heat, 2399, 2400);

		// A clock set back adds no heat and takes no age, and a time kept under one locale reads
		// under another; each resume adds only the second or so that it rounds off.
		float age = Age, heat = Heat;
		PlayerPrefs.SetString("LastHeatTime", DateTime.UtcNow.AddHours(1).ToString());
		CultureInfo culture = CultureInfo.CurrentCulture;
		try {
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Host.Pause(true);
			Host.Pause(false);
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Host.Pause(true);
			Host.Pause(false);
		}
		finally {
			CultureInfo.CurrentCulture = culture;
		}
		Assert.InRange(Age, age, age + 2);
		Assert.InRange(Heat, heat - 2, heat);
	}

	[Fact]
	public void TheScreen() {
		PlayerPrefs.SetFloat("EggAge", 1.5f * 86400);
		// 3725.5 s of heat shows as 1:02:05, or 1:02:04 once a frame has passed. The thermometer
		// scale of about 0.2587 matches 3725.5 / 14400.
		PlayerPrefs.SetFloat("EggHeatDuration", 3600 + 2 * 60 + 5.5f);
		controller = Scene.Load();
		Host.RunFrame(1 / 60f);
		Assert.Contains("DAY 2", GUI.labels);
		Assert.Contains(GUI.labels, l => Regex.IsMatch(l, "^1:02:0[45]$"));
		Assert.InRange(controller.currentDayProgressBar.material.mainTextureOffset.x, -0.251f, -0.249f);
		Assert.InRange(controller.thermometerProgressBar.localScale.x, 0.258f, 0.259f);
		Assert.Same(controller.thermometerHotTexture, controller.thermometerProgressBar.parent.GetComponent<Renderer>().material.mainTexture);
		Assert.InRange(controller.colorChangingObjects[0].material.color.r, 0.732f, 0.734f);
		Assert.InRange(controller.fetus.localScale.x, 0.0055f, 0.0056f);
		Assert.Same(controller.soundsOnTexture, controller.optionsSoundButton.material.mainTexture);
		Frames(1);
		Assert.True(controller.musicSoundSource.volume > 0.1f);

		// With no heat the thermometer turns cold and the timer label goes, leaving only the day
		// label.
		PlayerPrefs.SetFloat("EggHeatDuration", 0);
		Host.RunFrame(1 / 60f);
		Assert.Same(controller.thermometerColdTexture, controller.thermometerProgressBar.parent.GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(new[] { "DAY 2" }, GUI.labels);
	}

	[Fact]
	public void Options() {
		PlayerPrefs.SetFloat("EggHeatDuration", 14400);
		StartGame();
		Tap(Scene.optionsButton);
		Assert.True(GuiAnimation.IsPlaying("options_rollout"));
		// This tap lands while the options panel is still rolling out, so sounds stay on.
		Tap(Scene.soundButton);
		Assert.True(ApplicationSettings.IsSoundsEnabled());

		Frames(0.5f);
		Tap(Scene.soundButton);
		// Turning sounds off saves 0 to OptionsSound, swaps the texture and mutes the music, yet
		// the click is still logged once.
		Assert.Equal(0, PlayerPrefs.GetInt("OptionsSound", 1));
		Assert.Same(controller.soundsOffTexture, controller.optionsSoundButton.material.mainTexture);
		Assert.Equal(0, controller.musicSoundSource.volume);
		Assert.Equal(1, Count("Sound: clickSound"));
		Tap(Scene.soundButton);
		Assert.Equal(2, Count("Sound: clickSound"));

		// Tapping the egg rolls the panel back in; the sound button tapped after that no longer
		// counts as a click.
		Tap(Scene.egg);
		Assert.True(GuiAnimation.IsPlaying("options_rollin"));
		Frames(0.5f);
		Tap(Scene.soundButton);
		Assert.Equal(1, Count("Options_Show"));
		Assert.Equal(2, Count("Options_SoundsClick"));
		Assert.Equal(1, Count("Options_Close"));
	}

	[Fact]
	public void Tutorials() {
		StartGame();
		Assert.True(controller.tutorial1[0].activeSelf);
		Assert.Contains("RUB THE EGG TO RAISE ITS TEMPERATURE", GUI.labels);
		// Enough rubbing ends tutorial 1 and shows the tutorial 2 text; a pause and resume then
		// ends tutorial 2.
		Rub(250);
		Assert.False(controller.tutorial1[0].activeSelf);
		Assert.Contains(GUI.labels, l => l.StartsWith("YOUR EGG GROWS ONLY WHEN ITS WARM"));
		Host.Pause(true);
		Host.Pause(false);
		Host.RunFrame(1 / 60f);
		Assert.False(controller.tutorial2.activeSelf);
		Assert.Contains(GUI.labels, l => l.StartsWith("HERES"));
		Rub(2);
		Assert.False(controller.tutorial3.activeSelf);

		Rub(250);
		Host.Pause(true);
		Host.Pause(false);
		Assert.Equal(1, Count("Tutorial1_Complete"));
		Assert.Equal(1, Count("Tutorial2_Complete"));
		Assert.Equal(1, Count("Tutorial3_Complete"));
	}

	[Fact]
	public void Tutorial2EndsOnTheNextStart() {
		// With tutorial 1 already done, the start itself completes tutorial 2 and shows tutorial
		// 3.
		PlayerPrefs.SetInt("Tutorial1Enabled", 0);
		StartGame();
		Assert.True(controller.tutorial3.activeSelf);
		Assert.Contains("Tutorial2_Complete", Log);
	}

	[Fact]
	public void AdAfterAWarmUp() {
		PlayerPrefs.SetInt("Tutorial1Enabled", 0);
		PlayerPrefs.SetInt("Tutorial2Enabled", 0);
		StartGame();
		// With both tutorials done, 80 rubs show an interstitial, but only on a later frame.
		Rub(80);
		Assert.DoesNotContain("OnShowAd", Log);
		Frames(1);
		Assert.Contains("Interstitial kAdMobInterstitialAndroidID shown", Log);
		Assert.Equal(1, Count("Flurry event: OnShowAd"));
	}

	[Fact]
	public void NoAdAfterAShortWarmUpOrDuringTheTutorials() {
		StartGame();
		// No ad while the tutorials run, nor after a warm-up of only 60 rubs.
		Rub(250);
		Frames(2);
		Assert.DoesNotContain("OnShowAd", Log);
		Host.Pause(true);
		Host.Pause(false);
		Rub(60);
		Frames(2);
		Assert.DoesNotContain("OnShowAd", Log);
	}

	[Fact]
	public void ColdEggReminder() {
		PlayerPrefs.SetFloat("EggHeatDuration", 3600);
		StartGame();
		Host.Pause(true);
		// Pausing with 3600 s of heat schedules a cold reminder about one hour ahead and saves its
		// ID; resuming cancels it and resets the ID to -1.
		Match scheduled = Regex.Match(Log, @"Notification (\d+) scheduled in 359\d s: I'm getting cold / Warm me now\? / I'm getting cold");
		Assert.True(scheduled.Success);
		Assert.Equal(int.Parse(scheduled.Groups[1].Value), PlayerPrefs.GetInt("NotificationID", -1));
		Host.Pause(false);
		Assert.Contains("Notification " + scheduled.Groups[1].Value + " cancelled", Log);
		Assert.Equal(-1, PlayerPrefs.GetInt("NotificationID", 0));

		// Escape schedules a reminder again, leaves its ID saved and quits the application.
		Input.keyPressed = KeyCode.Escape;
		Host.RunFrame(1 / 60f);
		Assert.Equal(2, Regex.Matches(Log, "scheduled in 359").Count);
		Assert.NotEqual(-1, PlayerPrefs.GetInt("NotificationID", -1));
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void NoReminderOnPauseOnceHatched() {
		// A hatched dragon schedules no reminder on pause.
		PlayerPrefs.SetFloat("EggAge", 270 * 86400f);
		controller = Scene.Load();
		Host.RunFrame(1 / 60f);
		Host.Pause(true);
		Assert.DoesNotContain("scheduled", Log);
	}
}
