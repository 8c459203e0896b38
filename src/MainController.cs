/*
 * Runs the egg-warming screen, where the egg ages only while it holds heat and heat comes from
 * rubbing it. All progress lives in PlayerPrefs: EggAge and EggHeatDuration in seconds, and
 * LastHeatTime as a UTC timestamp. On start and resume UpdateGrow credits time spent away; every
 * frame Update first calls UpdateView, which advances age, drains heat and redraws textures, bars
 * and sound volumes, then handles the popup, options panel, rubbing, tutorial steps, ads and the
 * back key. Pausing or quitting before the egg hatches schedules an Android reminder for when heat
 * runs out, and launch or resume cancels it. An unlocked hat or scarf raises the heat cap.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MainController : MonoBehaviour {

	public GameObject gui;
	public GameObject popupsGUI;
	public GameObject buyPopup;
	public GameObject birthdayPopup;
	public GameObject dragon;
	public GameObject egg;
	public GameObject timerBar;
	public GameObject bottomGUI;
	public Renderer optionsButton;
	public Renderer optionsSoundButton;
	public Renderer optionsRestorePurchasesButton;
	public Renderer[] sunray;
	public Transform[] sunrayOpacity;
	public Transform[] backgroundIdleAnimated;
	public Renderer[] colorChangingObjects;
	public Transform[] thermometerAnimated;

	public GameObject buttonHat;
	public GameObject buttonScarf;


	public Renderer eggCollider;
	public Renderer eggShell;
	public Transform fetus;
	public Renderer fetusCircle;

	public Renderer currentDayProgressBar;
	public Transform thermometerProgressBar;
	
	public LabelViewSkinned currentDayLabel;
	public LabelViewSkinned thermometerLabel;

	public Texture2D thermometerHotTexture;
	public Texture2D thermometerColdTexture;


	public Renderer eggInsigeVeins;
	public Transform eggInsigeVeinsTransform;

	private AdWrapper adWrapper;
	private StoreKitWrapper storeWrapper;
	private Vector2 lastMousePosition;
	private float displayHeatDuration;
	private bool optionsActive;
	public AudioClip purchaseSound;

	public AudioClip introSound;
	public AudioClip clickSound;
	public AudioClip musicSound;
	[NonSerialized] public AudioSource musicSoundSource;

	public AudioClip sunGlimmerSound;
	[NonSerialized] public AudioSource sunGlimmerSoundSource;

	public AudioClip heartbeatSound;
	[NonSerialized] public AudioSource heartbeatSoundSource;

	public AudioClip windSound;
	[NonSerialized] public AudioSource windSoundSource;

	private bool sunrayEnabled;
	
	private float eggTransparency;
	private bool eggFullyWarmed;
	
	public Renderer background;
	public Texture2D backgroundBareTexture;
	public Texture2D backgroundWithScarfTexture;
	
	public Renderer foreground;
	public Texture2D foregroundBareTexture;
	public Texture2D foregroundWithScarfTexture;
	public Texture2D eggBareTexture;
	public Texture2D eggWithHatTexture;

	public Texture2D soundsOnTexture;
	public Texture2D soundsOffTexture;
	

	public Renderer buyPopupCloseButton;
	public Renderer buyPopupBuyButton;

	public Renderer buyPopupImagePlaceholder;
	public LabelViewSkinned buyPopupPurchaseTitleLabel;
	public LabelViewSkinned buyPopupDescriptionLabel;
	public LabelViewSkinned buyPopupPriceLabel;

	public LabelViewSkinned tutorial1Label;
	public LabelViewSkinned tutorial2Label;
	public LabelViewSkinned tutorial3Label;
	
	public GameObject[] tutorial1;
	public GameObject tutorial2;
	public GameObject tutorial3;
	public Texture2D buyPopupHatImage;
	public Texture2D buyPopupScarfImage;
	public Renderer[] birthdayDigits;

	/// <summary>
	/// Tutorial flags default to 1, so a fresh install starts with all three steps pending.
	/// </summary>
	static bool IsTutorial1Enabled() {
		return PlayerPrefs.GetInt("Tutorial1Enabled", 1) == 1;
	}
	static bool IsTutorial2Enabled() {
		return PlayerPrefs.GetInt("Tutorial2Enabled", 1) == 1;
	}
	static bool IsTutorial3Enabled() {
		return PlayerPrefs.GetInt("Tutorial3Enabled", 1) == 1;
	}
	/// <summary>
	/// The Flurry event fires only on the change from enabled to disabled, so repeated calls with
	/// false log it once.
	/// </summary>
	static void SetTutorial1Enabled(bool iValue) {
		if (IsTutorial1Enabled() && !iValue) {
			SharedFunctions.LogFlurryEvent("Tutorial1_Complete");
		}
		PlayerPrefs.SetInt("Tutorial1Enabled", iValue ? 1 : 0);
	}
	static void SetTutorial2Enabled(bool iValue) {
		if (IsTutorial2Enabled() && !iValue) {
			SharedFunctions.LogFlurryEvent("Tutorial2_Complete");
		}
		PlayerPrefs.SetInt("Tutorial2Enabled", iValue ? 1 : 0);
	}
	static void SetTutorial3Enabled(bool iValue) {
		if (IsTutorial3Enabled() && !iValue) {
			SharedFunctions.LogFlurryEvent("Tutorial3_Complete");
		}
		PlayerPrefs.SetInt("Tutorial3Enabled", iValue ? 1 : 0);
	}
	
	void Awake () {
		// Separate layers let the idle clips play at the same time: dragon on 1, background on 2,
		// thermometer clips on 3, each limited by AddMixingTransform to its own transforms.
		gui.GetComponent<Animation>()["dragon_idle"].AddMixingTransform(dragon.transform, true);
		gui.GetComponent<Animation>()["dragon_idle"].layer = 1;
		gui.GetComponent<Animation>()["background_idle"].layer = 2;
		foreach (Transform t in backgroundIdleAnimated) {
			gui.GetComponent<Animation>()["background_idle"].AddMixingTransform(t, true);
		}
		gui.GetComponent<Animation>()["thermometerIdle1"].layer = 3;
		gui.GetComponent<Animation>()["thermometerIdle2"].layer = 3;
		gui.GetComponent<Animation>()["thermometerIdle3"].layer = 3;
		gui.GetComponent<Animation>()["thermometerGrow1"].layer = 3;
		gui.GetComponent<Animation>()["thermometerGrow2"].layer = 3;
		foreach (Transform t in thermometerAnimated) {
			gui.GetComponent<Animation>()["thermometerIdle1"].AddMixingTransform(t, true);
			gui.GetComponent<Animation>()["thermometerIdle2"].AddMixingTransform(t, true);
			gui.GetComponent<Animation>()["thermometerIdle3"].AddMixingTransform(t, true);
			gui.GetComponent<Animation>()["thermometerGrow1"].AddMixingTransform(t, true);
			gui.GetComponent<Animation>()["thermometerGrow2"].AddMixingTransform(t, true);
		}
		gui.GetComponent<Animation>().Play("dragon_idle");
		gui.GetComponent<Animation>().Play("background_idle");
		gui.GetComponent<Animation>().Play("thermometerIdle3");
		SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), introSound, 1);
		// The looping sources start at volume 0; UpdateView fades each one toward its target every
		// frame.
		musicSoundSource = SharedFunctions.AttachAudioSource(gameObject, musicSound, true, 0);
		musicSoundSource.Play();
		sunGlimmerSoundSource = SharedFunctions.AttachAudioSource(gameObject, sunGlimmerSound, true, 0);
		sunGlimmerSoundSource.Play();
		heartbeatSoundSource = SharedFunctions.AttachAudioSource(gameObject, heartbeatSound, true, 0);
		heartbeatSoundSource.Play();
		windSoundSource = SharedFunctions.AttachAudioSource(gameObject, windSound, true, 0);
		windSoundSource.Play();
		buyPopup.SetActive(false);
		birthdayPopup.SetActive(false);
		adWrapper = FindObjectOfType<AdWrapper>();
		storeWrapper = FindObjectOfType<StoreKitWrapper>();
		foreach (GameObject o in tutorial1) {
			o.SetActive(false);
		}
		tutorial2.SetActive(false);
		tutorial3.SetActive(false);
		
		// If tutorial 1 was already finished in an earlier session, tutorial 2 is cleared at
		// launch, so its message only shows in the session where tutorial 1 ends.
		if (!IsTutorial1Enabled()) {
			SetTutorial2Enabled(false);
		}
		optionsRestorePurchasesButton.gameObject.SetActive(false);
		// A stored id of -1 means no reminder is pending; any pending one is cancelled and the id
		// reset.
		if (PlayerPrefs.GetInt("NotificationID", -1) != -1) {
                    Prime31.EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("NotificationID", -1));
                }
		PlayerPrefs.SetInt("NotificationID", -1);
	}

	void Start() {
		gui.GetComponent<Animation>().Play("intro");
		UpdateGrow();
		// Set directly after UpdateGrow, so the thermometer label does not ease up from zero.
		displayHeatDuration = GetHeatDuration();
		if (!IsHatched()) {
			birthdayPopup.SetActive(true);
			popupsGUI.GetComponent<Animation>().Play("Birthday");
			// 271 minus the day gives the days left: day 1 shows 270 and day 270 shows 1.
			SharedFunctions.SplitDigit(271 - GetCurrentDay(), birthdayDigits, true, true);
			SharedFunctions.LogFlurryEvent("OnBirthdayNotificationShow", "Age", GetCurrentDay().ToString());
		}
		UpdateView();
	}
	
	void Update() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// UpdateView runs before the early returns below, so age and heat keep advancing while the
		// popup or options animations block input.
		UpdateView();
		if (birthdayPopup.activeSelf) {
			// Input is ignored until the Birthday clip has fully played, then the popup closes.
			if (popupsGUI.GetComponent<Animation>()["Birthday"].normalizedTime >= 1) {
				birthdayPopup.SetActive(false);
			}
			return;
		}
		// Input is also ignored while either options roll animation is still running.
		if ((gui.GetComponent<Animation>()["options_rollin"].normalizedTime < 1 && gui.GetComponent<Animation>().IsPlaying("options_rollin")) || (gui.GetComponent<Animation>()["options_rollout"].normalizedTime < 1 && gui.GetComponent<Animation>().IsPlaying("options_rollout"))) {
			return;
		}
		// While options are open, any click either toggles sound or, if it misses the sound
		// button, closes the panel; the return keeps that click from reaching the egg.
		if (optionsActive && Input.GetMouseButtonDown(0)) {
			if (optionsSoundButton.bounds.IntersectRay(ray)) {
				ApplicationSettings.SetSoundsEnabled(!ApplicationSettings.IsSoundsEnabled());
				optionsSoundButton.material.mainTexture = ApplicationSettings.IsSoundsEnabled() ? soundsOnTexture : soundsOffTexture;
				SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), clickSound, 1);
				SharedFunctions.LogFlurryEvent("Options_SoundsClick");
			}
			else {
				optionsActive = false;
				gui.GetComponent<Animation>().Play("options_rollin");
				SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), clickSound, 1);
				SharedFunctions.LogFlurryEvent("Options_Close");
			}
			return;
		}
		if (!optionsActive && Input.GetMouseButtonDown(0) && optionsButton.bounds.IntersectRay(ray)) {
			gui.GetComponent<Animation>().Play("options_rollout");
			optionsActive = true;
			SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), clickSound, 1);
			SharedFunctions.LogFlurryEvent("Options_Show");
		}
		else if (Input.GetMouseButton(0)) {
			if (eggCollider.bounds.IntersectRay(ray)) {
				// A rub counts only when the pointer has moved more than 5% of the screen width
				// since the last counted position; on a 1080-pixel-wide screen that is 54 pixels,
				// so holding still adds no heat.
				if (Vector2.Distance(lastMousePosition, new Vector2(Input.mousePosition.x, Input.mousePosition.y)) > Screen.width * 0.05f) {
					if (!IsTutorial2Enabled()) {
						SetTutorial3Enabled(false);
					}
					lastMousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					// Transparency rises by 0.5 per second of counted rubbing and is capped at 1;
					// passing 0.6 marks the egg as fully warmed for the ad check below.
					eggTransparency = Mathf.Min(1, eggTransparency + Time.deltaTime * 0.5f);
					if (eggTransparency > 0.6f) {
						eggFullyWarmed = true;
					}
					// Each counted frame adds 4000 times its frame time; at 60 fps that is about
					// 67 seconds of heat. Hitting the cap clamps to it, lights the sunrays and
					// ends tutorial 1.
					SetHeatDuration(GetHeatDuration() + Time.deltaTime * 4000);
					if (GetHeatDuration() > GetMaxHeatDuration()) {
						SetHeatDuration(GetMaxHeatDuration());
						sunrayEnabled = true;
						SetTutorial1Enabled(false);
					}
					gui.GetComponent<Animation>().Play("eggrub");
				}
			}
		}
		if (!Input.GetMouseButton(0)) {
			// With no button held, the shell fades back to opaque at 1 per second.
			eggTransparency = Mathf.Max(0, eggTransparency - Time.deltaTime);
		}
		if (Input.GetMouseButtonUp(0) && gui.GetComponent<Animation>().IsPlaying("eggrub")) {
			gui.GetComponent<Animation>().Stop("eggrub");
		}
		// The ad waits until the shell is opaque again after a full warm, and only after tutorials
		// 1 and 2 are done; until then eggFullyWarmed stays set, so the ad shows later.
		if (eggFullyWarmed && eggTransparency <= 0.01f) {
			//show ad on egg warm
			if (!IsTutorial1Enabled() && !IsTutorial2Enabled()) {
				adWrapper.ShowBanner();
				eggFullyWarmed = false;
				SharedFunctions.LogFlurryEvent("OnShowAd");
			}
		}
		
		// Exactly one tutorial step is visible at a time, in the order 1, 2, 3.
		foreach (GameObject o in tutorial1) {
			o.SetActive(IsTutorial1Enabled());
		}
		tutorial2.SetActive(!IsTutorial1Enabled() && IsTutorial2Enabled());
		tutorial3.SetActive(!IsTutorial1Enabled() && !IsTutorial2Enabled() && IsTutorial3Enabled());
		// On Android, Escape is the back key; the reminder is scheduled before quitting because
		// the app exits here, and, as on pause, only if the egg has not hatched.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!IsHatched()) {
				ScheduleNotification();
			}
			Application.Quit();
		}
	}

	void OnGUI () {
		if (!IsHatched()) {
			currentDayLabel.OnGUI(Camera.main, "DAY " + GetCurrentDay().ToString());
		}
		if (!IsHatched() && GetHeatDuration() > 0) {
			// The smoothed value is shown as H:MM:SS; for 5025.7 seconds, hours is 1, minutes is
			// 23, seconds is 45, giving "1:23:45".
			int hours = Mathf.FloorToInt(displayHeatDuration / 60 / 60);
			int minutes = Mathf.FloorToInt((displayHeatDuration - hours * 60 * 60) / 60);
			int seconds = Mathf.FloorToInt(displayHeatDuration - hours * 60 * 60 - minutes * 60);
			thermometerLabel.OnGUI(Camera.main, hours.ToString() 
				+ ":" + (minutes > 9 ? minutes.ToString() : "0" + minutes.ToString()) 
				+ ":" + (seconds > 9 ? seconds.ToString() : "0" + seconds.ToString())
			);
		}
		// The label follows the first tutorial1 object, which Update sets to the same state as the
		// rest.
		if (tutorial1[0].activeSelf) {
			tutorial1Label.OnGUI(Camera.main, "RUB THE EGG TO RAISE ITS TEMPERATURE");
		}
		if (tutorial2.activeSelf) {
			tutorial2Label.OnGUI(Camera.main, "YOUR EGG GROWS ONLY WHEN ITS WARM. COME BACK AFTER 4H TO WARM IT AGAIN");
		}
		if (tutorial3.activeSelf) {
			tutorial3Label.OnGUI(Camera.main, "HERES\' HOW MUCH YOUR EGG HAS GROWN SO FAR");
		}
	}
	bool IsHatched() {
		// Hatching happens at 270 days, which is 23,328,000 seconds of age.
		return GetAge() >= GetBirthAge();
	}
	float GetAge() {
		return PlayerPrefs.GetFloat("EggAge", 0);
	}
	float GetBirthAge() {
		return /*270 days*/270.0f*24.0f*3600.0f;
	}
	int GetCurrentDay() {
		// Days are 1-based: age 0 is day 1 and 86,400 seconds is day 2.
		return Mathf.FloorToInt(1 + GetAge() / 60 / 60 / 24);
	}
	float GetHeatDuration() {
		return PlayerPrefs.GetFloat("EggHeatDuration", 0);
	}
	bool IsScarfUnlocked() {
		return PlayerPrefs.GetInt("ScarfUnlocked", 0) == 1;
	}
	bool IsHatUnlocked() {
		return PlayerPrefs.GetInt("HatUnlocked", 0) == 1;
	}
	float GetMaxHeatDuration() {
		// Cap in hours is 4 base plus 10 for the scarf and 8 for the hat; with both it is 22
		// hours, or 79,200 seconds.
		return /*4h*/ 3600.0f * (4 + (IsScarfUnlocked() ? 10 : 0) + (IsHatUnlocked() ? 8 : 0));
	}
	void SetAge(float iAge) {
		PlayerPrefs.SetFloat("EggAge", iAge);
	}
	void SetHeatDuration(float iHeatDuration) {
		PlayerPrefs.SetFloat("EggHeatDuration", iHeatDuration);
	}
	void SetScarfUnlocked(bool iValue) {
		PlayerPrefs.SetInt("ScarfUnlocked", iValue ? 1 : 0);
	}
	void SetHatUnlocked(bool iValue) {
		PlayerPrefs.SetInt("HatUnlocked", iValue ? 1 : 0);
	}

	void UpdateLastHeatingTime() {
		// The invariant culture keeps the stored text in a form GetTimeSinceLastHeating parses
		// back the same on any device locale.
		PlayerPrefs.SetString("LastHeatTime", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
	}
	float GetTimeSinceLastHeating() {
		// If no time was ever stored, the default is now, so the elapsed time is about zero; a
		// clock set back counts as no time away.
		TimeSpan difference = DateTime.UtcNow.Subtract(DateTime.Parse(PlayerPrefs.GetString("LastHeatTime", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture));
		return Mathf.Max(0, (float)difference.TotalSeconds);
	}
	void UpdateGrow() {
		// The egg ages only for as long as heat lasted while away, and the heat drops by the full
		// time away, floored at 0: with 3 hours of heat and 5 hours away, age gains 3 hours and
		// heat ends at 0. The timestamp is then reset so the same time is not counted twice.
		SetAge(GetAge() + Mathf.Min(GetTimeSinceLastHeating(), GetHeatDuration()));
		SetHeatDuration(Mathf.Max(0, GetHeatDuration() - GetTimeSinceLastHeating()));
		UpdateLastHeatingTime();
		displayHeatDuration = GetHeatDuration();
	}
	/// <summary>
	/// Pausing schedules a reminder unless hatched; resuming clears the rub state, credits time
	/// away and cancels any pending reminder.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if (!IsTutorial1Enabled()) {
			SetTutorial2Enabled(false);
		}
		if (!paused) {
			eggFullyWarmed = false;
			eggTransparency = 0;
			UpdateGrow();
			if (PlayerPrefs.GetInt("NotificationID", -1) != -1) {
                Prime31.EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("NotificationID", -1));
            }
			PlayerPrefs.SetInt("NotificationID", -1);
		}
		else {
			if (!IsHatched()) {
				ScheduleNotification();
			} 
		}
	}
	void UpdateView() {
		background.material.mainTexture = IsScarfUnlocked() ? backgroundWithScarfTexture : backgroundBareTexture;
		foreground.material.mainTexture = IsScarfUnlocked() ? foregroundWithScarfTexture : foregroundBareTexture;
		
		eggShell.material.mainTexture = IsHatUnlocked() ? eggWithHatTexture : eggBareTexture;

		optionsSoundButton.material.mainTexture = ApplicationSettings.IsSoundsEnabled() ? soundsOnTexture : soundsOffTexture;

		// The offset is minus half the part of the current day already passed: half a day in, it
		// is -0.25.
		currentDayProgressBar.material.mainTextureOffset = new Vector2(-0.5f * (GetAge() - (GetCurrentDay() - 1) * 24*60*60) / (24*60*60), 0);
		// Bar width is the heat as a fraction of the cap, from 0 to 1.
		thermometerProgressBar.localScale = new Vector3(GetHeatDuration() / GetMaxHeatDuration(), 1, 1);

		// The shown value closes about ten times the frame time of the gap each frame, so the
		// label counts smoothly toward a jump in heat.
		displayHeatDuration = Mathf.Lerp(displayHeatDuration, GetHeatDuration(), Time.deltaTime * 10);

		thermometerProgressBar.parent.GetComponent<Renderer>().material.mainTexture = GetHeatDuration() > 0 ?  thermometerHotTexture : thermometerColdTexture;

		SharedFunctions.SetAlpha(eggShell, 1 - eggTransparency);
		fetus.localScale = Vector3.one * GetAge() / GetBirthAge();
		fetusCircle.material.mainTextureOffset = new Vector2(0, -GetAge() / GetBirthAge() * 0.95f);
		eggInsigeVeins.material.mainTextureOffset = new Vector2(0, -eggInsigeVeinsTransform.localPosition.x * 100);
		// Music follows the heat fraction, glimmer follows the sunrays, heartbeat follows shell
		// transparency; all are forced to 0 when sounds are off.
		musicSoundSource.volume = ApplicationSettings.IsSoundsEnabled() ? Mathf.Lerp(musicSoundSource.volume, GetHeatDuration() / GetMaxHeatDuration(), Time.deltaTime) : 0;
		sunGlimmerSoundSource.volume = ApplicationSettings.IsSoundsEnabled() ? Mathf.Lerp(sunGlimmerSoundSource.volume, sunrayEnabled ? 1 : 0, Time.deltaTime) : 0;
		heartbeatSoundSource.volume = ApplicationSettings.IsSoundsEnabled() ? Mathf.Lerp(heartbeatSoundSource.volume, eggTransparency, Time.deltaTime) : 0;

		dragon.SetActive(IsHatched());
		egg.SetActive(!IsHatched());

		timerBar.SetActive(!IsHatched());
		bottomGUI.SetActive(!IsHatched());

		buttonHat.SetActive(false);
		buttonScarf.SetActive(false);
		SharedFunctions.SetAlpha(buttonScarf.GetComponent<Renderer>(), IsHatUnlocked() ? 1 : 0.25f);

		// While heat remains, each frame moves its time from heat to age and refreshes the
		// timestamp, so UpdateGrow on the next resume only counts time since this frame.
		if (GetHeatDuration() > 0) {
			SetAge(GetAge() + Time.deltaTime);
			SetHeatDuration(GetHeatDuration() - Time.deltaTime);
			UpdateLastHeatingTime();
		}
		foreach (Renderer r in colorChangingObjects) {
			// Tint blends from light blue toward white as heat rises to 4 hours (14,400 seconds),
			// keeping each renderer's alpha; above 4 hours it stays white.
			r.material.color = Color.Lerp(new Color(163.0f / 255.0f, 202.0f / 255.0f, 1, r.material.color.a), new Color(1, 1, 1, r.material.color.a), Mathf.Clamp(GetHeatDuration() / 14400.0f, 0, 1));
		}
		// Sunrays go off once heat drops below 95% of the cap and come back only when rubbing
		// reaches the cap again.
		if (GetHeatDuration() < GetMaxHeatDuration() * 0.95f) {
			sunrayEnabled = false;
		}
		for (int i = 0; i < sunray.Length; ++i) {
			// The target alpha is the matching sunrayOpacity transform's x position times -100, or
			// 0 with sunrays off; sunrayOpacity needs at least as many entries as sunray.
			SharedFunctions.SetAlpha(sunray[i], Mathf.Lerp(sunray[i].material.color.a, -1 * sunrayOpacity[i].localPosition.x * 100 * (sunrayEnabled ? 1 : 0), Time.deltaTime * 10));
		}
		// UpdateView runs at the top of Update, so the press frame stores its position before the
		// rub check; the first frame of a press never counts and movement is measured from the
		// press point.
		if (Input.GetMouseButtonDown(0)) {
			lastMousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}
	void ScheduleNotification () 
	{
            // Any earlier reminder is cancelled first, so at most one is pending.
            if (PlayerPrefs.GetInt("NotificationID", -1) != -1) {
                Prime31.EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("NotificationID", -1));
            }

            // The remaining heat, in whole seconds, is passed as the delay, so the reminder lines
            // up with the moment the egg runs out of heat.
            Prime31.AndroidNotificationConfiguration notification = new Prime31.AndroidNotificationConfiguration(
	                (long)GetHeatDuration(),
			"I\'m getting cold",
			"Warm me now?",
			"I\'m getting cold"
		        );

		// The returned id is saved so that launch, resume or the next schedule can cancel this
		// reminder.
		PlayerPrefs.SetInt("NotificationID", Prime31.EtceteraAndroid.scheduleNotification( notification )  );
        }
}
