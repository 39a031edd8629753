using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Does Unity's part: runs frames, delivers taps from the commands it reads and prints the screen.
public static class Example
{
	public static void Main(string[] args)
	{
		var display = args.Length == 3 ? args : new[] { "1280", "720", "320" };
		Start(int.Parse(display[0]), int.Parse(display[1]), Number(display[2]));
		PrintScreen();
		string line;
		while (!Application.quitRequested && (line = System.Console.ReadLine()) != null)
		{
			System.Console.WriteLine("> " + line);
			Run(line);
			PrintScreen();
		}
		PlayerPrefs.Save();
	}

	// Sets the display and builds the scene MainMenu.
	public static void Start(int width, int height, float dpi)
	{
		Host.Reset();
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		Host.buildScene = Scenes.Build;
		Scenes.Build("MainMenu");
		Settle();
	}

	// Runs one command: tap NAME, tap X Y, wait SECONDS, load SCENE or move NAME X Y Z.
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if ((words.Length == 2 && words[0] == "tap" || words.Length == 5 && words[0] == "move") && !GameObject.Find(words[1]))
			System.Console.WriteLine("no object " + words[1] + " on the screen");
		else if (words.Length == 2 && words[0] == "tap")
		{
			var inset = GameObject.Find(words[1]).GetComponent<GUITexture>().pixelInset;
			Tap(new Vector2(inset.x + inset.width / 2, inset.y + inset.height / 2));
		}
		else if (words.Length == 3 && words[0] == "tap")
			Tap(new Vector2(Number(words[1]), Number(words[2])));
		else if (words.Length == 2 && words[0] == "wait")
			for (var frames = Math.Round(Number(words[1]) / Time.deltaTime); frames > 0; frames--)
				Host.RunFrame();
		else if (words.Length == 2 && words[0] == "load")
			Application.LoadLevel(words[1]);
		else if (words.Length == 5 && words[0] == "move")
			GameObject.Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
		else
			System.Console.WriteLine("commands: tap NAME | tap X Y | wait SECONDS | load SCENE | move NAME X Y Z");
		Settle();
	}

	// A frame with a touch that began at the point, then one with it ended.
	public static void Tap(Vector2 point)
	{
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.touches = new[] { new Touch { position = point, phase = phase } };
			Host.RunFrame();
		}
		Input.touches = new Touch[0];
	}

	// Runs a frame with no touch, and another after each that loaded a level, so that it starts.
	static void Settle()
	{
		while (Host.RunFrame())
		{
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Each visible GUITexture with its rect, and each visible UITexture with its z rotation.
	static void PrintScreen()
	{
		foreach (var g in Host.objects.Where(g => g.activeInHierarchy))
		{
			var texture = g.GetComponent<GUITexture>();
			var arrow = g.GetComponent<UITexture>();
			if (texture && texture.enabled)
				System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.##}, {2:0.##}) {3:0.##}x{4:0.##}", g.name, texture.pixelInset.x, texture.pixelInset.y, texture.pixelInset.width, texture.pixelInset.height));
			if (arrow && arrow.enabled)
				System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} z {1:0.##}", g.name, arrow.transform.localRotation.eulerAngles.z));
		}
	}
}
