// The host program, doing Unity's part for the dice roller: it builds in code what the scene and its prefabs
// would hold (art is blank placeholders), runs 50 frames a second and turns typed lines into input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
	private static readonly string[] colours = { "Red", "Green", "Blue", "White" };
	private static readonly Stopwatch clock = new Stopwatch();
	private static long frames;

	public static void Main()
	{
		Build();
		clock.Start();
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			for (string line; (line = Console.ReadLine()) != null;)
			{
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		while (!lines.IsCompleted)
		{
			string line;
			if (lines.TryTake(out line))
			{
				Console.Write(Do(line));
			}
			else
			{
				Frame();
			}
		}
	}

	/// <summary>A launch: an empty engine, then the camera, the table and the dice with their prefabs.</summary>
	public static void Build()
	{
		Engine.Clear();
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0f, 10f, 0f);
		camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		camera.AddComponent<Camera>();

		GameObject table = new GameObject("Background");
		table.AddComponent<Renderer>().material = new Material { name = "Splash" };
		table.AddComponent<BackgroundOptions>().backgroundMaterials = new[] { "Felt", "Wood", "Marble" }.Select(n => new Material { name = n }).ToArray();
		Engine.table = table;

		GameObject dice = new GameObject("Dice");
		dice.transform.position = new Vector3(0f, 2f, 0f);
		RollerGUI gui = dice.AddComponent<RollerGUI>();
		gui.calculatorButtonTextures = Enumerable.Range(0, 12).Select(i => Texture("Key" + i, 60, 40)).ToArray();
		gui.optionButtonTextures = new[] { Texture("RemoveDice", 60, 60), Texture("AddDice", 60, 60), Texture("NextBackground", 60, 60) };
		gui.soundOnButtonTexture = Texture("SoundOn", 32, 24);
		gui.soundOffButtonTexture = Texture("SoundOff", 32, 24);
		gui.closeButtonTexture = Texture("Close", 25, 25);
		gui.optionBoxTexture = Texture("OptionsBox", 200, 90);
		gui.addDiceBoxTexture = Texture("AddDiceBox", 200, 210);
		gui.availableDiceTextures = colours.Select(c => Texture(c + "Die", 60, 40)).ToArray();
		gui.availableDice = new DieController[] { Die<D4Controller>(4, 1), Die<D6Controller>(6, 1), Die<D8Controller>(8, 1), Die<D10Controller>(10, 0), Die<D12Controller>(12, 1), Die<D20Controller>(20, 1) };
	}

	private static Texture2D Texture(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	private static DieController Die<T>(int faces, int startingFace) where T : DieController, new()
	{
		GameObject prefab = new GameObject("D" + faces, false) { tag = "Die" };
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Renderer>();
		prefab.AddComponent<AudioSource>();
		T die = prefab.AddComponent<T>();
		die.DieNumber = faces;
		die.MaxFace = faces;
		die.startingFace = startingFace;
		die.availableMaterials = colours.Select(c => new Material { name = c }).ToArray();
		// Tagged so that removing all dice takes their effects too.
		die.effectOnMaxRoll = new GameObject("MaxRollEffect", false) { tag = "DieAttached" }.transform;
		return die;
	}

	/// <summary>Carries out one typed line; returns what it prints.</summary>
	public static string Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, out float n) ? n : 0f).ToArray();
		switch (words.FirstOrDefault())
		{
			case "click":
			case "shift-click":
				if (words[0] == "shift-click")
				{
					Input.keys.Add("left shift");
				}
				Press(numbers[0], numbers[1]);
				Input.mouseHeld = false;
				return string.Empty;
			case "drag":
				Press(numbers[0], numbers[1]);
				for (int i = 1; i <= 10; i++)
				{
					Input.mousePosition = Mouse(numbers[0] + (numbers[2] - numbers[0]) * i / 10f, numbers[1] + (numbers[3] - numbers[1]) * i / 10f);
					Frame();
				}
				Input.mouseHeld = false;
				return string.Empty;
			case "key":
				Input.keys.Add(string.Join(" ", words.Skip(1)));
				Frame();
				return string.Empty;
			case "fullscreen":
				Screen.SetResolution(1024, 768, true);
				Frame();
				return string.Empty;
			case "wait":
				for (int i = 0; i < numbers[0]; i++)
				{
					Frame();
				}
				return string.Empty;
			case "show":
				return Show();
			case null:
				return string.Empty;
		}
		return "commands: click X Y, shift-click X Y, drag X1 Y1 X2 Y2, key NAME (space jumps), fullscreen, wait N, show\n";
	}

	private static void Press(float x, float y)
	{
		Input.mousePosition = Mouse(x, y);
		Input.mousePressed = Input.mouseHeld = true;
		Frame();
	}

	/// <summary>Window pixels (origin top left) to screen pixels (origin bottom left).</summary>
	private static Vector3 Mouse(float x, float y)
	{
		return new Vector3(x, Screen.height - y, 0f);
	}

	/// <summary>Runs one frame, at 50 a second when the program was started as a player.</summary>
	private static void Frame()
	{
		Engine.Frame();
		frames++;
		long wait = frames * 20 - clock.ElapsedMilliseconds;
		if (clock.IsRunning && wait > 0)
		{
			Thread.Sleep((int)wait);
		}
	}

	private static string Show()
	{
		StringBuilder text = new StringBuilder();
		text.AppendFormat("window {0}x{1}\n", Screen.width, Screen.height);
		foreach (Drawn control in GUI.drawn)
		{
			text.AppendLine(control.ToString());
		}
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			Vector3 pixel = Camera.main.WorldToScreenPoint(t.position);
			Renderer renderer = t.renderer;
			text.AppendFormat("{0} at {1}, pixel ({2:0}, {3:0}), rotation {4}", t.name, t.position, pixel.x, Screen.height - pixel.y, t.eulerAngles);
			text.Append(renderer == null || renderer.material == null ? string.Empty : ", material " + renderer.material.name);
			text.AppendLine(t.rigidbody == null ? string.Empty : (t.rigidbody.IsSleeping() ? ", rests" : ", moves"));
		}
		return text.ToString();
	}
}
