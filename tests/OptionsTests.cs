/*
 * Drives the options menu through taps and checks the result in both the shown option textures and
 * the stored PlayerPrefs strings. The joystick and difficulty buttons each cycle through a fixed
 * order and wrap back to the start. Turning helps back on restores the tip flags and zeroes the
 * landing count. A saved joystick choice is shown on load, and Done writes the prefs file and
 * leads to the main menu.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OptionsTests : Play
{
	/// <summary>
	/// Keeps the given order, so the expected arrays must list names in the same order they are
	/// passed in.
	/// </summary>
	static string[] ShownOf(params string[] names)
	{
		return System.Array.FindAll(names, Shown);
	}

	[Fact]
	public void JoystickAndDifficultyCycleAndStoreEachStep()
	{
		Example.Run("load MenuOptions");
		AssertRect("buttonJoystick", 64, 403.2f, 300, 100);
		AssertRect("buttonDone", 768, 100.8f, 300, 100);
		var joystick = new[] { "optionJoystickNormal", "optionJoystickReversed", "optionAccelerometerLow", "optionAccelerometerHigh" };
		var joystickValues = new[] { "normal", "reversed", "accelerometerlow", "accelerometerhigh" };
		var difficulty = new[] { "optionNormal", "optionHard", "optionEasy" };
		var difficultyValues = new[] { "normal", "hard", "easy" };
		// Each step expects option i-1 shown, then a tap stores value i; for example, at i=4
		// accelerometerHigh is shown and the tap wraps the stored value to "normal", so four taps
		// return to the start.
		for (var i = 1; i <= 4; i++)
		{
			Assert.Equal(new[] { joystick[(i - 1) % 4] }, ShownOf(joystick));
			Example.Run("tap buttonJoystick");
			Assert.Equal(joystickValues[i % 4], PlayerPrefs.GetString("optionjoystick"));
		}
		// Three taps run normal, hard, easy, then back to normal, which the final check confirms
		// on screen.
		for (var i = 1; i <= 3; i++)
		{
			Assert.Equal(new[] { difficulty[(i - 1) % 3] }, ShownOf(difficulty));
			Example.Run("tap buttonDifficulty");
			Assert.Equal(difficultyValues[i % 3], PlayerPrefs.GetString("optiondifficulty"));
		}
		Assert.Equal(new[] { "optionNormal" }, ShownOf(difficulty));
	}

	[Fact]
	public void HelpsBackOnResetTheTipsAndSoundSwitches()
	{
		Example.Run("load MenuOptions");
		Assert.Equal(new[] { "optionHelpsOn", "optionSoundOn" }, ShownOf("optionHelpsOn", "optionHelpsOff", "optionSoundOn", "optionSoundOff"));
		Example.Run("tap buttonHelps");
		Example.Run("tap buttonSound");
		Assert.Equal(new[] { "optionHelpsOff", "optionSoundOff" }, ShownOf("optionHelpsOn", "optionHelpsOff", "optionSoundOn", "optionSoundOff"));
		Assert.Equal("off", PlayerPrefs.GetString("optionhelps"));
		Assert.Equal("off", PlayerPrefs.GetString("optionsound"));
		// Turning helps off leaves the tip keys unwritten.
		Assert.False(PlayerPrefs.HasKey("tips_showAccel"));
		// A nonzero landing count is seeded so that turning helps back on can be seen resetting it
		// to 0.
		PlayerPrefs.SetInt("tips_successfulLandings", 3);
		Example.Run("tap buttonHelps");
		Assert.True(Shown("optionHelpsOn"));
		Assert.Equal("on", PlayerPrefs.GetString("optionhelps"));
		Assert.Equal("true", PlayerPrefs.GetString("tips_showAccel"));
		Assert.Equal("true", PlayerPrefs.GetString("tips_showTakeoff"));
		Assert.Equal("true", PlayerPrefs.GetString("tips_showDestinationDir"));
		Assert.Equal(0, PlayerPrefs.GetInt("tips_successfulLandings"));
	}

	[Fact]
	public void SavedChoiceShowsAtStartAndDoneSavesToTheMainMenu()
	{
		PlayerPrefs.SetString("optionjoystick", "accelerometerlow");
		Example.Run("load MenuOptions");
		Assert.True(Shown("optionAccelerometerLow") && !Shown("optionJoystickNormal"));
		// With the file deleted first, the later read only passes if Done writes it anew.
		File.Delete("PlayerPrefs.txt");
		Example.Run("tap buttonDone");
		Assert.Contains("optionjoystick=accelerometerlow", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.NotNull(GameObject.Find("Menu"));
	}
}
