/*
 * Checks the three option switches: each is on by default, saves 0 under its PlayerPrefs key when
 * switched off, and is read once per run.
 */
using UnityEngine;
using Xunit;

public class ApplicationSettingsTests : GameTest {
	[Fact]
	public void Settings() {
		Assert.True(ApplicationSettings.IsSoundsEnabled() && ApplicationSettings.IsMusicEnabled() && ApplicationSettings.IsVibrationEnabled());
		ApplicationSettings.SetSoundsEnabled(false);
		ApplicationSettings.SetMusicEnabled(false);
		ApplicationSettings.SetVibrationEnabled(false);
		Assert.Equal(0, PlayerPrefs.GetInt("OptionsSound", 1) + PlayerPrefs.GetInt("OptionsMusic", 1) + PlayerPrefs.GetInt("OptionsVibration", 1));
		Assert.False(ApplicationSettings.IsSoundsEnabled() || ApplicationSettings.IsMusicEnabled() || ApplicationSettings.IsVibrationEnabled());
	}

	[Fact]
	public void SettingsAreReadOnce() {
		PlayerPrefs.SetInt("OptionsMusic", 0);
		Assert.False(ApplicationSettings.IsMusicEnabled());
		PlayerPrefs.SetInt("OptionsMusic", 1);
		// GameTest resets the loaded flag, so the first read takes the stored 0 and the later
		// change goes unseen.
		Assert.False(ApplicationSettings.IsMusicEnabled());
	}
}
