using UnityEngine;
using System;
using System.Globalization;
using System.Linq;

/// <summary>
/// Does the engine's part: loads the scene, runs frames at 60 a second from the player's input, a line
/// at a time, and prints what the screen shows after each line. PlayerPrefs are loaded from a text file
/// at start and saved there at the end.
/// </summary>
public static class Program {
	const float frameTime = 1 / 60f;

	public static void Main(string[] iArguments) {
		PlayerPrefs.Load(iArguments.Length > 0 ? iArguments[0] : "playerprefs.txt");
		MainController controller = Scene.Load();
		Host.RunFrame(frameTime);
		Print(controller);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Console.WriteLine("> " + line);
			switch (words.FirstOrDefault()) {
				case "press":
				case "drag":
					Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
					Input.touching = true;
					Host.RunFrame(frameTime);
					break;
				case "release":
					Input.touching = false;
					Host.RunFrame(frameTime);
					break;
				case "wait":
					Input.touching = false;
					for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) / frameTime; ++i) {
						Host.RunFrame(frameTime);
					}
					break;
				case "pause":
					Host.Pause(true);
					break;
				case "resume":
					Host.Pause(false);
					break;
				case "back":
					Input.keyPressed = KeyCode.Escape;
					Host.RunFrame(frameTime);
					break;
				default:
					Console.WriteLine("Unknown input: " + line);
					continue;
			}
			Print(controller);
		}
		PlayerPrefs.Save();
	}

	static void Print(MainController iController) {
		string[] shown = {
			iController.birthdayPopup.activeSelf ? "birthday popup" : null,
			iController.tutorial1[0].activeSelf ? "tutorial 1" : null,
			iController.tutorial2.activeSelf ? "tutorial 2" : null,
			iController.tutorial3.activeSelf ? "tutorial 3" : null,
			iController.egg.activeSelf ? "egg" : null,
			iController.dragon.activeSelf ? "dragon" : null
		};
		Console.WriteLine("  screen: " + string.Join(" | ", GUI.labels) + "; shown: " + string.Join(", ", shown.Where(s => s != null)) + "; sound button: " + iController.optionsSoundButton.material.mainTexture.name);
	}
}
