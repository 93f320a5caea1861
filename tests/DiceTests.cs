/*
 * Drives the dice through the Game helpers and checks the face a resting die reads, the max-roll
 * effect, dragging, shift-click throws, hit sounds, spacing between touching dice, and background
 * stepping. Most tests start with a launch and the first click, which throws three D6. They then
 * wait frames so physics can run before reading results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DiceTests
{
	/// <summary>
	/// Launches with fresh prefs, makes the first click that throws three D6, waits until every die
	/// reads a face, and returns the first die.
	/// </summary>
	private static DieController ThreeD6AtRest()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Settle();
		return Game.Dice()[0];
	}

	[Fact]
	public void EveryDieReadsTheFaceOfEachEntryItRestsOnWhateverItsYaw()
	{
		Game.Launch();
		Player.Do("click 160 240");
		Game.Click("OPTIONS");
		Game.Click("AddDice");
		Game.Type("1 10 4 10 1 10 8 10 1 10 1 0 10 1 10 1 2 10 1 10 2 0 10");
		Game.Settle();
		// Skipping two dice leaves the third starting D6 and every die the keypad added.
		foreach (DieController die in Game.Dice().Skip(2))
		{
			for (int i = 0; i < die.FaceCoordinates.Length; i++)
			{
				Vector3 entry = die.FaceCoordinates[i];
				// A D10 reads 10 on its first entry, and every other entry i reads i +
				// startingFace; with a startingFace of 1, entry 3 reads 4.
				int face = die.name == "D10" && i == 0 ? 10 : i + die.startingFace;
				// Entry 3 is first turned 111° about y, which shows that the reading depends only
				// on which face is up, not on the die's yaw.
				Assert.Equal(face, Game.RestAt(die, Quaternion.Euler(0f, 37f * i, 0f) * Quaternion.Euler(entry.x, 0f, entry.z)));
			}
			Assert.Equal(die.MaxFace, die.FaceCoordinates.Length);
		}
		DieController d10 = Game.Dice().Single(d => d.name == "D10");
		// With MaxFace lowered to 9, the same first entry of the D10 reads 0 instead of 10.
		d10.MaxFace = 9;
		Assert.Equal(0, Game.RestAt(d10, Quaternion.Euler(d10.FaceCoordinates[0].x, 0f, d10.FaceCoordinates[0].z)));

		DieController d6 = Game.Dice()[0];
		// A tilt that matches no entry reads -1 and leaves the die awake, so Settle keeps running
		// frames until it lands on a face.
		Assert.Equal(-1, Game.RestAt(d6, Quaternion.Euler(45f, 0f, 20f)));
		Assert.False(d6.rigidbody.IsSleeping());
		Game.Settle();
		Assert.InRange(d6.UpFace, 1, 6);
	}

	[Fact]
	public void MaxRollEffectAppearsOnceOnATopRollAndGoesWhenTheDieMoves()
	{
		DieController die = ThreeD6AtRest();
		Vector3 six = die.FaceCoordinates[5];
		// Matches effects by exact x and z equality with the die's centre, so only the one drawn
		// over this die is counted.
		System.Func<Transform[]> effects = () => Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
			.Where(t => t.name == "MaxRollEffect" && t.position.x == die.transform.position.x && t.position.z == die.transform.position.z).ToArray();
		Assert.Equal(6, Game.RestAt(die, Quaternion.Euler(six.x, 0f, six.z)));
		Player.Do("wait 5");
		Assert.Equal(0.09f, Assert.Single(effects()).position.y);
		die.rigidbody.AddForce(new Vector3(0f, 300f, 0f));
		Player.Do("wait 1");
		Assert.Empty(effects());
	}

	[Fact]
	public void DraggingADieMovesItUnderTheMouseKeptWithinItsLimits()
	{
		DieController die = ThreeD6AtRest();
		Player.Do("drag " + Game.Pixel(die) + " 200 300");
		Vector3 target = Camera.main.ScreenToWorldPoint(new Vector3(200f, 480f - 300f, 0f));
		Assert.Equal(target.x, die.transform.position.x, 3);
		Assert.Equal(target.z, die.transform.position.z, 3);
		// The limits: half the top-right corner's world point, widened by 1 on x and 2 on z.
		Player.Do("drag 200 300 319 1");
		// With these figures, half the corner's world point is 5/3 on x and 2.5 on z, so the die
		// stops at 8/3 and 4.5.
		Assert.Equal(5f / 3f + 1f, die.transform.position.x, 3);
		Assert.Equal(4.5f, die.transform.position.z, 3);
	}

	[Fact]
	public void ShiftClickThrowsTheDieAgainAndAPlainClickDoesNot()
	{
		DieController die = ThreeD6AtRest();
		Player.Do("click " + Game.Pixel(die));
		Assert.True(die.rigidbody.IsSleeping());
		Player.Do("shift-click " + Game.Pixel(die));
		Assert.False(die.rigidbody.IsSleeping());
		Assert.All(Game.Dice().Skip(1), d => Assert.True(d.rigidbody.IsSleeping()));
	}

	[Fact]
	public void HitsPlayTheSoundAtSpeedOver20UnlessPlayingOrOffAndTouchingDicePushApart()
	{
		ThreeD6AtRest();
		var dice = Game.Dice();
		// Die 1 is already playing at volume 0.5 when it is hit, so its volume must stay
		// unchanged, while die 0 starts playing at speed divided by 20.
		dice[1].audio.Play();
		dice[1].audio.volume = 0.5f;
		dice[0].rigidbody.AddForce(new Vector3(0f, -500f, 0f));
		dice[1].rigidbody.AddForce(new Vector3(0f, -500f, 0f));
		Player.Do("wait 1");
		Assert.True(dice[0].audio.isPlaying);
		Assert.Equal(dice[0].rigidbody.velocity.magnitude / 20f, dice[0].audio.volume, 4);
		Assert.Equal(0.5f, dice[1].audio.volume);

		// Clicking SoundOn turns dice sound off, so the third die's later hit plays nothing.
		Game.Click("SoundOn");
		Player.Do("wait 50");
		Game.Settle();
		dice[2].rigidbody.AddForce(new Vector3(0f, -500f, 0f));
		Player.Do("wait 1");
		Assert.False(dice[2].audio.isPlaying);

		// The two centres start one unit apart, and the zero force wakes die 0 so physics can push
		// the pair more than 1.1 apart.
		dice[0].transform.position = new Vector3(-0.5f, 0.5f, 0f);
		dice[1].transform.position = new Vector3(0.5f, 0.5f, 0f);
		dice[0].rigidbody.AddForce(new Vector3(0f, 0f, 0f));
		Player.Do("wait 3");
		Assert.True((dice[1].transform.position - dice[0].transform.position).magnitude > 1.1f);
	}

	[Fact]
	public void BackgroundsStepNextPreviousAndRandomWrappingAndAnEmptyListChangesNothing()
	{
		Game.Launch();
		var options = (BackgroundOptions)GameObject.Find("Background").GetComponent(typeof(BackgroundOptions));
		// With three materials, stepping back from index 0 wraps to 2, and stepping on from 2
		// wraps to 0.
		Assert.Equal(2, options.SetPreviousMaterial());
		Assert.Equal("Marble", Game.Background());
		Assert.Equal(0, options.SetNextMaterial());
		Assert.Equal(1, options.SetNextMaterial());
		Assert.Equal("Wood", Game.Background());
		Assert.Equal(0, options.SetPreviousMaterial());
		Assert.Equal(2, options.SetPreviousMaterial());
		int random = options.SetRandomMaterial();
		Assert.Equal(options.backgroundMaterials[random].name, Game.Background());

		// With no materials, every step returns the current index and leaves it unchanged.
		options.backgroundMaterials = new Material[0];
		Assert.Equal(random, options.SetNextMaterial());
		Assert.Equal(random, options.SetPreviousMaterial());
		Assert.Equal(random, options.SetRandomMaterial());
		Assert.Equal(options.CurrentIndex, random);
	}
}
