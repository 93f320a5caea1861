/*
 * Plays the roller's GUI as a user would and checks the splash, the first throw, the results box,
 * and the throw, sound, options, remove and keypad controls. It also checks background saving and
 * the windowed size. Each test launches first, and most tests make the first click before using
 * the GUI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RollerGuiTests
{
	[Fact]
	public void FirstClickLeavesTheSplashPicksABackgroundAndThrowsThreeD6()
	{
		Game.Launch();
		Player.Do("wait 5");
		// Before the first click, the splash draws no GUI and has no dice.
		Assert.Empty(GUI.drawn);
		Assert.Equal("Splash", Game.Background());
		Assert.Empty(Game.Dice());
		Player.Do("click 160 240");
		Assert.Contains(Game.Background(), new[] { "Felt", "Wood", "Marble" });
		Assert.Equal(new[] { "D6", "D6", "D6" }, Game.Dice().Select(d => d.name));

		// Relaunching without deleting prefs keeps the saved index 2, so the first click shows
		// Marble instead of a random background.
		PlayerPrefs.SetInt(RollerGUI.KEY_BACKGROUND, 2);
		Game.Launch(false);
		Player.Do("click 160 240");
		Assert.Equal("Marble", Game.Background());
	}

	[Fact]
	public void ResultsBoxListsRestingDiceAndLeavesOutAMovingOne()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Settle();
		Player.Do("wait 1");
		var dice = Game.Dice();
		// The box lists the up faces of the resting dice, joined by commas in the order of the
		// dice; a die knocked upward drops out of the list.
		Assert.Equal(string.Join(", ", dice.Select(d => d.UpFace)), GUI.drawn.Single(d => d.kind == "Box").content);
		dice[0].rigidbody.AddForce(new Vector3(0f, 300f, 0f));
		Player.Do("wait 1");
		Assert.Equal(string.Join(", ", dice.Skip(1).Select(d => d.UpFace)), GUI.drawn.Single(d => d.kind == "Box").content);
	}

	[Fact]
	public void ThrowThrowsAllDiceAgain()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Settle();
		Game.Click("THROW");
		Assert.All(Game.Dice(), d => Assert.False(d.rigidbody.IsSleeping()));
	}

	[Fact]
	public void SoundButtonTurnsTheDiceSoundsOffAndOn()
	{
		Game.Launch();
		Player.Do("click 160 240");
		// The SoundOn button disables every die's audio, and the button then shows SoundOff, which
		// enables it again.
		Game.Click("SoundOn");
		Assert.All(Game.Dice(), d => Assert.False(d.audio.enabled));
		Game.Click("SoundOff");
		Assert.All(Game.Dice(), d => Assert.True(d.audio.enabled));
	}

	[Fact]
	public void OptionsButtonAndCloseBoxOpenAndCloseTheOptions()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Click("OPTIONS");
		Assert.True(Game.Shows("OPTIONS"));
		// Click skips labels, so it presses the OPTIONS button even while the OPTIONS label is
		// drawn, and a second press closes the options.
		Game.Click("OPTIONS");
		Assert.False(Game.Shows("OPTIONS"));
		Game.Click("OPTIONS");
		Game.Click("Close");
		Assert.False(Game.Shows("OPTIONS"));
		Game.Click("OPTIONS");
		Assert.True(Game.Shows("OPTIONS"));
	}

	[Fact]
	public void RemoveDiceAsksFirstThenContinueRemovesAllAndCancelKeepsThem()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Click("OPTIONS");
		Game.Click("RemoveDice");
		Assert.True(Game.Shows("CONFIRM"));
		Game.Click("CANCEL");
		Assert.Equal(3, Game.Dice().Count);
		Assert.True(Game.Shows("OPTIONS"));
		Game.Click("RemoveDice");
		Game.Click("CONTINUE");
		Assert.Empty(Game.Dice());
		Assert.True(Game.Shows("OPTIONS"));
		Assert.False(Game.Shows("CONFIRM"));
	}

	[Fact]
	public void KeypadAddsDiceCutToWhatFitsWithOrWithoutAColour()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Click("OPTIONS");
		Game.Click("AddDice");
		Assert.True(Game.Shows("YOU CAN HAVE UP TO 10 DICE"));
		// Keys are button indices. This first entry adds nothing, and the next one adds two D8.
		Game.Type("11 1 10 7 10");
		Assert.Equal(3, Game.Dice().Count);
		Game.Type("2 10 8 10");
		Assert.Equal(new[] { "D6", "D6", "D6", "D8", "D8" }, Game.Dice().Select(d => d.name));
		Game.Type("9");
		Assert.True(Game.Shows("5d0"));
		Game.Type("10 2 0 11");
		// The five D20 bring the total to ten, the limit the label states, and BlueDie gives each
		// of them the Blue material.
		Game.Click("BlueDie");
		var added = Game.Dice().Skip(5).ToList();
		Assert.Equal(5, added.Count);
		Assert.All(added, d => Assert.Equal("D20", d.name));
		Assert.All(added, d => Assert.Equal("Blue", d.renderer.material.name));
	}

	[Fact]
	public void NextBackgroundStepsOnceAndIsRestoredOnTheNextLaunch()
	{
		Game.Launch();
		Player.Do("click 160 240");
		var options = (BackgroundOptions)GameObject.Find("Background").GetComponent(typeof(BackgroundOptions));
		// The expected index wraps within three backgrounds, so index 2 steps to 0.
		int next = (options.CurrentIndex + 1) % 3;
		Game.Click("OPTIONS");
		Game.Click("NextBackground");
		Assert.Equal(next, options.CurrentIndex);
		// The -1 default separates a missing key from a saved index 0.
		Assert.Equal(next, PlayerPrefs.GetInt(RollerGUI.KEY_BACKGROUND, -1));
		string shown = Game.Background();
		Game.Launch(false);
		Player.Do("click 160 240");
		Assert.Equal(shown, Game.Background());
	}

	[Fact]
	public void FullscreenTurnsBackIntoA320By480Window()
	{
		Game.Launch();
		// The fullscreen command leaves the game windowed at 320 by 480.
		Player.Do("fullscreen");
		Assert.False(Screen.fullScreen);
		Assert.Equal(320, Screen.width);
		Assert.Equal(480, Screen.height);
	}
}
