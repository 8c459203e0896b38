using UnityEngine;
using System;

/// <summary>
/// A text label drawn with its own skin at a transform's place on the screen. A plain class, since
/// Unity refuses an OnGUI message that takes parameters on a MonoBehaviour: its owner's OnGUI calls it.
/// </summary>
[Serializable]
public class LabelViewSkinned {
	public Transform transform;
	public GUISkin skin;

	public void OnGUI(Camera iCamera, string iText) {
		Vector3 point = iCamera.WorldToScreenPoint(transform.position);
		// GUI rows count down from the top of the screen, screen points up from its bottom.
		GUI.Label(new Rect(point.x, Screen.height - point.y, Screen.width - point.x, point.y), iText, skin.label);
	}
}
