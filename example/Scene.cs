using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// The game's scene, built as Unity's scene loader would: each public field of MainController and
/// AdWrapper gets an object named after it, with blank textures and clips, and the pieces that a player
/// touches stand where the README says, on a 1080 by 1920 screen.
/// </summary>
public static class Scene {
	public static readonly Vector3 egg = new Vector3(540, 900, 0);
	public static readonly Vector3 optionsButton = new Vector3(980, 1820, 0);
	public static readonly Vector3 soundButton = new Vector3(980, 1640, 0);

	public static MainController Load() {
		Screen.width = 1080;
		Screen.height = 1920;
		MainController controller = null;
		Host.LoadScene(() => {
			new GameObject("Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(540, 960, -10);
			Wire(new GameObject("AdWrapper").AddComponent<AdWrapper>());
			new GameObject("StoreKitWrapper").AddComponent<StoreKitWrapper>();
			controller = new GameObject("MainController").AddComponent<MainController>();
			controller.gameObject.AddComponent<AudioSource>();
			Wire(controller);

			Animation gui = controller.gui.AddComponent<Animation>();
			foreach (string clip in new[] { "dragon_idle", "background_idle", "thermometerIdle1", "thermometerIdle2", "thermometerIdle3", "eggrub" }) {
				gui.AddClip(clip, 2, true);
			}
			gui.AddClip("thermometerGrow1", 1, false);
			gui.AddClip("thermometerGrow2", 1, false);
			gui.AddClip("intro", 2, false);
			gui.AddClip("options_rollout", 0.5f, false);
			gui.AddClip("options_rollin", 0.5f, false);
			controller.popupsGUI.AddComponent<Animation>().AddClip("Birthday", 3, false);
			controller.thermometerProgressBar.parent = new GameObject("thermometer").AddComponent<Renderer>().transform;
			controller.buttonScarf.AddComponent<Renderer>();
			controller.eggCollider.bounds = new Bounds(egg, new Vector3(500, 700, 10));
			controller.optionsButton.bounds = new Bounds(optionsButton, new Vector3(140, 140, 10));
			controller.optionsSoundButton.bounds = new Bounds(soundButton, new Vector3(140, 140, 10));
			// The pose of the sun rays' clip at its brightest.
			foreach (Transform opacity in controller.sunrayOpacity) {
				opacity.localPosition = new Vector3(-0.01f, 0, 0);
			}
			controller.currentDayLabel.transform.localPosition = new Vector3(540, 1750, 0);
			controller.thermometerLabel.transform.localPosition = new Vector3(540, 1600, 0);
			controller.tutorial1Label.transform.localPosition = new Vector3(540, 400, 0);
			controller.tutorial2Label.transform.localPosition = new Vector3(540, 400, 0);
			controller.tutorial3Label.transform.localPosition = new Vector3(540, 400, 0);
		});
		return controller;
	}

	static void Wire(MonoBehaviour iScript) {
		foreach (FieldInfo field in iScript.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			object value = Make(field.FieldType, field.Name);
			if (value != null) {
				field.SetValue(iScript, value);
			}
		}
	}

	// An object for a field of this type, named after it; switches keep the values that they have.
	static object Make(Type iType, string iName) {
		if (iType.IsArray) {
			Array array = Array.CreateInstance(iType.GetElementType(), 3);
			for (int i = 0; i < array.Length; ++i) {
				array.SetValue(Make(iType.GetElementType(), iName + i), i);
			}
			return array;
		}
		if (iType == typeof(GameObject)) {
			return new GameObject(iName);
		}
		if (iType == typeof(Transform)) {
			return new GameObject(iName).transform;
		}
		if (iType == typeof(Renderer)) {
			return new GameObject(iName).AddComponent<Renderer>();
		}
		if (iType == typeof(LabelViewSkinned)) {
			return new LabelViewSkinned { transform = new GameObject(iName).transform, skin = new GUISkin() };
		}
		if (iType == typeof(Texture2D)) {
			return new Texture2D { name = iName };
		}
		if (iType == typeof(AudioClip)) {
			return new AudioClip { name = iName };
		}
		return iType == typeof(string) ? iName : null;
	}
}
