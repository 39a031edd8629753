/*
 * Shows an options screen for four settings (difficulty, joystick mode, helps, sound) and lets the
 * player cycle each one by tapping its button. Main copies the stored PlayerPrefs strings into the
 * four pref fields. Start lays every texture out relative to screen size and enables the option
 * texture in each group that matches its field. Update hit-tests each ended touch, advances the
 * tapped setting, and keeps the field, the visible texture and the PlayerPrefs key in step. The
 * Done button saves PlayerPrefs and loads the MainMenu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuOptions : MonoBehaviour
{
	public GUITexture background;
	public GUITexture buttonDifficulty;
	public GUITexture buttonJoystick;
	public GUITexture buttonHelps;
	public GUITexture buttonSound;
	public GUITexture buttonDone;
	public GUITexture menuLogo;
	public GUITexture optionEasy;
	public GUITexture optionHard;
	public GUITexture optionHelpsOn;
	public GUITexture optionJoystickNormal;
	public GUITexture optionJoystickReversed;
	public GUITexture optionAccelerometerHigh;
	public GUITexture optionAccelerometerLow;
	public GUITexture optionNormal;
	public GUITexture optionHelpsOff;
	public GUITexture optionSoundOn;
	public GUITexture optionSoundOff;
	/// <summary>
	/// Current setting strings, held in memory for the optiondifficulty, optionjoystick,
	/// optionhelps and optionsound keys; Start and Update compare them against fixed lowercase
	/// values such as "normal" or "on".
	/// </summary>
	public string prefOptionDifficulty;
	public string prefOptionJoystick;
	public string prefOptionHelps;
	public string prefOptionSound;

	public virtual void Start()
	{
		// baseUnit is a tenth of the mean of width and height, so sizes follow both dimensions; at
		// 1280x720 it is (1280+720)/2*0.1 = 100, giving 300x100 buttons and a 600x140 logo.
		float baseUnit = Screen.height + Screen.width;
		baseUnit /= 2;
		baseUnit *= 0.1f;

		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		// The four setting buttons share x at 5% of width and step 14% of height apart: joystick
		// at 56%, difficulty 42%, helps 28%, sound 14%.
		buttonJoystick.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.56f, baseUnit * 3, baseUnit * 1);
		buttonDifficulty.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.42f, baseUnit * 3, baseUnit * 1);
		buttonHelps.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.28f, baseUnit * 3, baseUnit * 1);
		buttonSound.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.14f, baseUnit * 3, baseUnit * 1);
		// Done sits on the sound row, further right at 60% of width.
		buttonDone.pixelInset = new Rect(Screen.width * 0.6f, Screen.height * 0.14f, baseUnit * 3, baseUnit * 1);
		menuLogo.pixelInset = new Rect(Screen.width * 0.1f, Screen.height * 0.7f, baseUnit * 6, baseUnit * 1.4f);

		//DIFFICULTY
		optionEasy.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, baseUnit * 3, baseUnit * 1);
		// All options in a group share one rect beside their button at 32% of width, so they
		// overlap and only the enabled one shows; the checks below enable one per group and
		// disable the others.
		optionNormal.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, baseUnit * 3, baseUnit * 1);
		optionHard.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, baseUnit * 3, baseUnit * 1);

		//JOYSTICK MODE
		optionJoystickNormal.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, baseUnit * 3, baseUnit * 1);
		optionJoystickReversed.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, baseUnit * 3, baseUnit * 1);
		optionAccelerometerLow.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, baseUnit * 3, baseUnit * 1);
		optionAccelerometerHigh.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, baseUnit * 3, baseUnit * 1);

		//FLIGHT HELPS
		optionHelpsOn.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.28f, baseUnit * 3, baseUnit * 1);
		optionHelpsOff.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.28f, baseUnit * 3, baseUnit * 1);

		//SOUND
		optionSoundOn.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.14f, baseUnit * 3, baseUnit * 1);
		optionSoundOff.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.14f, baseUnit * 3, baseUnit * 1);

		// A never-set PlayerPrefs key reads back as an empty string, so these defaults fill unset
		// options; they change only the fields, and nothing is written to PlayerPrefs until the
		// matching button is tapped.
		if (prefOptionDifficulty == string.Empty) prefOptionDifficulty = "normal";
		if (prefOptionJoystick == string.Empty) prefOptionJoystick = "normal";
		if (prefOptionHelps == string.Empty) prefOptionHelps = "on";
		if (prefOptionSound == string.Empty) prefOptionSound = "on";

		// A value that matches none of a group's checks leaves that group's textures enabled or
		// disabled as they already were.
		if (prefOptionDifficulty == "normal")
		{
			optionNormal.enabled = true;
			optionEasy.enabled = false;
			optionHard.enabled = false;
		}
		if (prefOptionDifficulty == "easy")
		{
			optionNormal.enabled = false;
			optionEasy.enabled = true;
			optionHard.enabled = false;
		}
		if (prefOptionDifficulty == "hard")
		{
			optionNormal.enabled = false;
			optionEasy.enabled = false;
			optionHard.enabled = true;
		}

		if (prefOptionJoystick == "normal")
		{
			optionJoystickNormal.enabled = true;
			optionJoystickReversed.enabled = false;
			optionAccelerometerLow.enabled = false;
			optionAccelerometerHigh.enabled = false;
		}
		if (prefOptionJoystick == "reversed")
		{
			optionJoystickNormal.enabled = false;
			optionJoystickReversed.enabled = true;
			optionAccelerometerLow.enabled = false;
			optionAccelerometerHigh.enabled = false;
		}
		if (prefOptionJoystick == "accelerometerlow")
		{
			optionJoystickNormal.enabled = false;
			optionJoystickReversed.enabled = false;
			optionAccelerometerLow.enabled = true;
			optionAccelerometerHigh.enabled = false;
		}
		if (prefOptionJoystick == "accelerometerhigh")
		{
			optionJoystickNormal.enabled = false;
			optionJoystickReversed.enabled = false;
			optionAccelerometerLow.enabled = false;
			optionAccelerometerHigh.enabled = true;
		}

		if (prefOptionHelps == "on")
		{
			optionHelpsOn.enabled = true;
			optionHelpsOff.enabled = false;
		}
		if (prefOptionHelps == "off")
		{
			optionHelpsOn.enabled = false;
			optionHelpsOff.enabled = true;
		}

		if (prefOptionSound == "on")
		{
			optionSoundOn.enabled = true;
			optionSoundOff.enabled = false;
		}
		if (prefOptionSound == "off")
		{
			optionSoundOn.enabled = false;
			optionSoundOff.enabled = true;
		}
	}

	public virtual void Update()
	{
		var position = Vector2.zero;
		// Only touches in the Ended phase act, so a tap fires once, on release; every touch ending
		// in the same frame is handled and each can hit a button.
		foreach (Touch touch in Input.touches)
		{
			position = touch.position;
			if (touch.phase == TouchPhase.Ended)
			{
				if (buttonDone.HitTest(position))
				{
					// Saving before the scene load flushes the SetString calls made while the
					// screen was open.
					PlayerPrefs.Save();
					Application.LoadLevel("MainMenu");
				}

				//JOYSTICK MODE
				if (buttonJoystick.HitTest(position))
				{
					// Cycles normal, reversed, accelerometerlow, accelerometerhigh, then normal
					// again. The else-if chain matters: each branch updates prefOptionJoystick, so
					// separate ifs would run every later step on one tap and land back on the
					// start value.
					if (prefOptionJoystick == "normal")
					{
						optionJoystickReversed.enabled = true;
						optionJoystickNormal.enabled = false;
						optionAccelerometerLow.enabled = false;
						optionAccelerometerHigh.enabled = false;
						PlayerPrefs.SetString("optionjoystick", "reversed");
						prefOptionJoystick = "reversed";
					}
					else if (prefOptionJoystick == "reversed")
					{
						optionJoystickReversed.enabled = false;
						optionJoystickNormal.enabled = false;
						optionAccelerometerLow.enabled = true;
						optionAccelerometerHigh.enabled = false;
						PlayerPrefs.SetString("optionjoystick", "accelerometerlow");
						prefOptionJoystick = "accelerometerlow";
					}
					else if (prefOptionJoystick == "accelerometerlow")
					{
						optionJoystickReversed.enabled = false;
						optionJoystickNormal.enabled = false;
						optionAccelerometerLow.enabled = false;
						optionAccelerometerHigh.enabled = true;
						PlayerPrefs.SetString("optionjoystick", "accelerometerhigh");
						prefOptionJoystick = "accelerometerhigh";
					}
					else if (prefOptionJoystick == "accelerometerhigh")
					{
						optionJoystickReversed.enabled = false;
						optionJoystickNormal.enabled = true;
						optionAccelerometerLow.enabled = false;
						optionAccelerometerHigh.enabled = false;
						PlayerPrefs.SetString("optionjoystick", "normal");
						prefOptionJoystick = "normal";
					}
				}

				if (buttonDifficulty.HitTest(position))
				{
					// Cycles normal, hard, easy, then normal; a stored value outside these three
					// makes the tap do nothing.
					if (prefOptionDifficulty == "normal")
					{
						optionNormal.enabled = false;
						optionEasy.enabled = false;
						optionHard.enabled = true;
						PlayerPrefs.SetString("optiondifficulty", "hard");
						prefOptionDifficulty = "hard";
					}
					else if (prefOptionDifficulty == "hard")
					{
						optionNormal.enabled = false;
						optionEasy.enabled = true;
						optionHard.enabled = false;
						PlayerPrefs.SetString("optiondifficulty", "easy");
						prefOptionDifficulty = "easy";
					}
					else if (prefOptionDifficulty == "easy")
					{
						optionNormal.enabled = true;
						optionEasy.enabled = false;
						optionHard.enabled = false;
						PlayerPrefs.SetString("optiondifficulty", "normal");
						prefOptionDifficulty = "normal";
					}
				}

				if (buttonHelps.HitTest(position))
				{
					if (prefOptionHelps == "on")
					{
						optionHelpsOn.enabled = false;
						optionHelpsOff.enabled = true;
						PlayerPrefs.SetString("optionhelps", "off");
						prefOptionHelps = "off";
					}
					else if (prefOptionHelps == "off")
					{
						// Turning helps back on also sets the three tip flags to "true" and zeroes
						// tips_successfulLandings, so those keys start over.
						optionHelpsOn.enabled = true;
						optionHelpsOff.enabled = false;
						PlayerPrefs.SetString("optionhelps", "on");
						PlayerPrefs.SetString("tips_showAccel", "true");
						PlayerPrefs.SetString("tips_showTakeoff", "true");
						PlayerPrefs.SetString("tips_showDestinationDir", "true");
						PlayerPrefs.SetInt("tips_successfulLandings", 0);
						prefOptionHelps = "on";
					}
				}

				if (buttonSound.HitTest(position))
				{
					if (prefOptionSound == "on")
					{
						optionSoundOn.enabled = false;
						optionSoundOff.enabled = true;
						PlayerPrefs.SetString("optionsound", "off");
						prefOptionSound = "off";
					}
					else if (prefOptionSound == "off")
					{
						optionSoundOn.enabled = true;
						optionSoundOff.enabled = false;
						PlayerPrefs.SetString("optionsound", "on");
						prefOptionSound = "on";
					}
				}
			}
		}
	}

	public virtual void Main() 
	{
		// GetString gives an empty string for a key that was never set, which the defaults in
		// Start treat as unset.
		prefOptionDifficulty = PlayerPrefs.GetString("optiondifficulty");
		prefOptionJoystick = PlayerPrefs.GetString("optionjoystick");
		prefOptionHelps = PlayerPrefs.GetString("optionhelps");
		prefOptionSound = PlayerPrefs.GetString("optionsound");
	}
}
