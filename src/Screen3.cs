/*
 * Turns clicks on the garage's immediate-mode buttons into public bool fields that another
 * component polls; nothing in this class acts on a click itself.
 */
using UnityEngine;

/// <summary>
/// The garage's buttons. A click raises its request, and TKD_SettingCtl resets it once handled; back
/// follows its button on every pass.
/// </summary>
[System.Serializable]
public class Screen3 : MonoBehaviour
{
	public bool back, back_Tank, next_Tank, buy;
	public bool shell_Tank, reload_Tank, hawk_Tank, speed_Tank, armor_Tank, fuel_Tank, magnet_Tank, grease_Tank;

	virtual public void OnGUI()
	{
		// This flag is assigned, not latched, so a Back click is lost unless something reads back
		// before the next pass overwrites it.
		back = GUI.Button(new Rect(10, 10, 100, 40), "Back");
		// A second click before the reader clears the flag adds nothing, because the flag is
		// already true.
		if(GUI.Button(new Rect(10, 300, 100, 40), "Previous")) back_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 300, 100, 40), "Next")) next_Tank = true;
		if(GUI.Button(new Rect(Screen.width/2 - 50, 550, 100, 40), "Buy")) buy = true;

		// The upgrade column sits 10 pixels in from the right edge, one button every 35 pixels,
		// from y 60 down to y 305.
		if(GUI.Button(new Rect(Screen.width - 110, 60, 100, 30), "Shell")) shell_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 95, 100, 30), "Reload")) reload_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 130, 100, 30), "Hawkeye")) hawk_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 165, 100, 30), "Engine")) speed_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 200, 100, 30), "Armor")) armor_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 235, 100, 30), "Fuel")) fuel_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 270, 100, 30), "Magnet")) magnet_Tank = true;
		if(GUI.Button(new Rect(Screen.width - 110, 305, 100, 30), "Grease")) grease_Tank = true;
	}
}
