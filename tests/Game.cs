using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the player, as a user would: finds a control by what it draws and clicks its centre.</summary>
public static class Game
{
	public static void Launch(bool firstTime = true)
	{
		if (firstTime)
		{
			File.Delete(PlayerPrefs.file);
		}
		UnityEngine.Random.seed = 7;
		Player.Build();
	}

	public static void Click(string content)
	{
		Rect r = GUI.drawn.Last(d => d.content == content && d.kind != "Label").rect;
		Player.Do(string.Format("click {0} {1}", r.x + r.width / 2f, r.y + r.height / 2f));
		Player.Do("wait 1");
	}

	/// <summary>Presses the keypad keys, given by their button index.</summary>
	public static void Type(string keys)
	{
		foreach (string key in keys.Split(' '))
		{
			Click("Key" + key);
		}
	}

	public static bool Shows(string label)
	{
		return GUI.drawn.Exists(d => d.kind == "Label" && d.content == label);
	}

	public static string Background()
	{
		return ((Renderer)GameObject.Find("Background").GetComponent(typeof(Renderer))).material.name;
	}

	public static List<DieController> Dice()
	{
		return GameObject.Find("Dice").transform.Cast<Transform>().Select(t => (DieController)t.GetComponent(typeof(DieController))).ToList();
	}

	/// <summary>Runs frames until every die rests on a face.</summary>
	public static void Settle()
	{
		for (int i = 0; i < 1000 && Dice().Any(d => d.UpFace == -1); i++)
		{
			Player.Do("wait 10");
		}
	}

	/// <summary>Turns a die, lets it come to rest where it is, and reads it.</summary>
	public static int RestAt(DieController die, Quaternion rotation)
	{
		die.transform.rotation = rotation;
		die.rigidbody.AddForce(new Vector3(0f, 0f, 0f));
		Player.Do("wait 12");
		return die.UpFace;
	}

	/// <summary>The die's centre in window pixels, origin top left.</summary>
	public static string Pixel(DieController die)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(die.transform.position);
		return string.Format("{0} {1}", screen.x, Screen.height - screen.y);
	}
}
