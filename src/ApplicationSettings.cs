/*
 * Holds the sound, music and vibration switches in static fields, stored in PlayerPrefs as 1 or 0
 * and defaulting to 1 (on). Getters load all three once on first use, and setters update the field
 * and write through to PlayerPrefs at once.
 */
using UnityEngine;

public class ApplicationSettings {
	private static bool isSettingsLoaded;

	private static bool isSoundsEnabled = true;
	private static bool isMusicEnabled = true;
	private static bool isVibrationEnabled = true;
	public static void LoadSettings() {
		if (isSettingsLoaded) {
			return;
		}
		// Any stored value other than 1 reads as off.
		isSettingsLoaded = true;
		isSoundsEnabled = PlayerPrefs.GetInt("OptionsSound", 1) == 1;
		isMusicEnabled = PlayerPrefs.GetInt("OptionsMusic", 1) == 1;
		isVibrationEnabled = PlayerPrefs.GetInt("OptionsVibration", 1) == 1;
	}
	public static bool IsSoundsEnabled() {
		if (!isSettingsLoaded) {
			LoadSettings();
		}
		return isSoundsEnabled;
	}
	public static bool IsMusicEnabled() {
		if (!isSettingsLoaded) {
			LoadSettings();
		}
		return isMusicEnabled;
	}
	public static bool IsVibrationEnabled() {
		if (!isSettingsLoaded) {
			LoadSettings();
		}
		return isVibrationEnabled;
	}
	/// <summary>
	/// Setters do not mark settings as loaded, but because they also write PlayerPrefs, a later
	/// first load reads the same value back.
	/// </summary>
	public static void SetSoundsEnabled(bool iValue) {
		isSoundsEnabled = iValue;
		PlayerPrefs.SetInt("OptionsSound", iValue ? 1 : 0);
	}
	public static void SetMusicEnabled(bool iValue) {
		isMusicEnabled = iValue;
		PlayerPrefs.SetInt("OptionsMusic", iValue ? 1 : 0);
	}
	public static void SetVibrationEnabled(bool iValue) {
		isVibrationEnabled = iValue;
		PlayerPrefs.SetInt("OptionsVibration", iValue ? 1 : 0);
	}

}
