using UnityEngine;

/// <summary>
/// Helpers shared by the game's scripts: analytics events, sounds, transparency and digit displays.
/// </summary>
public static class SharedFunctions {
	// No analytics SDK is part of this code, so each event is written to the log.
	public static void LogFlurryEvent(string iName) {
		Debug.Log("Flurry event: " + iName);
	}
	public static void LogFlurryEvent(string iName, string iKey, string iValue) {
		Debug.Log("Flurry event: " + iName + " (" + iKey + ": " + iValue + ")");
	}
	// Sounds that are switched off in the options stay silent.
	public static void PlayOneShot(AudioSource iSource, AudioClip iClip, float iVolume) {
		if (ApplicationSettings.IsSoundsEnabled()) {
			iSource.PlayOneShot(iClip, iVolume);
		}
	}
	public static AudioSource AttachAudioSource(GameObject iObject, AudioClip iClip, bool iLoop, float iVolume) {
		AudioSource source = iObject.AddComponent<AudioSource>();
		source.clip = iClip;
		source.loop = iLoop;
		source.volume = iVolume;
		return source;
	}
	public static void SetAlpha(Renderer iRenderer, float iAlpha) {
		Color color = iRenderer.material.color;
		color.a = iAlpha;
		iRenderer.material.color = color;
	}
	// Shows the value in the digit renderers, left to right, one decimal digit each: each renderer's
	// texture is a strip of the ten digits 0 to 9, moved along to its digit. The renderers of hidden
	// leading zeros are switched off, and the digits stand at the right end when aligned right.
	public static void SplitDigit(int iValue, Renderer[] iDigits, bool iHideLeadingZeros, bool iAlignRight) {
		string digits = iHideLeadingZeros ? iValue.ToString() : iValue.ToString().PadLeft(iDigits.Length, '0');
		int first = iAlignRight ? iDigits.Length - digits.Length : 0;
		for (int i = 0; i < iDigits.Length; ++i) {
			iDigits[i].enabled = i >= first && i < first + digits.Length;
			if (iDigits[i].enabled) {
				iDigits[i].material.mainTextureOffset = new Vector2((digits[i - first] - '0') / 10f, iDigits[i].material.mainTextureOffset.y);
			}
		}
	}
}
