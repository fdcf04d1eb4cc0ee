// The start: builds the scene, then plays the game from commands on standard input (see README). After
// each command it runs 120 frames and prints the camera's position and the text on screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const int FramesPerCommand = 120;

	public static void Main()
	{
		new Scene();
		Console.WriteLine(Run(string.Empty));
		string command;
		while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
		{
			Console.WriteLine(Run(command));
		}
		Engine.Quit();
	}

	// Carries out one command (an empty one only runs the frames) and returns what is on screen.
	public static string Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "down":
			case "move":
				if (words.Length != 3)
				{
					goto default;
				}
				Engine.Pointer(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), words[0] == "down" || Input.GetMouseButton(0));
				break;
			case "up":
				Engine.Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
				break;
			case "click":
				GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
				Vector3 at = target == null ? default : ToScreen(target.transform.position);
				if (target == null || !OnScreen(at))
				{
					return string.Join(" ", words.Skip(1)) + " is not on screen";
				}
				Engine.Pointer(at.x, at.y, true);
				Engine.Frame();
				Engine.Pointer(at.x, at.y, false);
				break;
			default:
				return "commands: down X Y, move X Y, up, click NAME, quit";
		}
		for (int frame = 0; frame < FramesPerCommand; frame++)
		{
			Engine.Frame();
		}
		return View();
	}

	// The camera's position, then every active text mesh on screen, a line per row from the top.
	private static string View()
	{
		Vector3 camera = Camera.main.transform.position;
		var rows = UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>()
			.Select(mesh => (mesh.shownText, at: ToScreen(mesh.transform.position)))
			.Where(mesh => mesh.shownText != string.Empty && OnScreen(mesh.at))
			.GroupBy(mesh => MathF.Round(mesh.at.y))
			.OrderByDescending(row => row.Key)
			.Select(row => string.Join(" ", row.OrderBy(mesh => mesh.at.x).Select(mesh => mesh.shownText)));
		return "camera " + camera.x + " " + camera.y + Environment.NewLine + string.Join(Environment.NewLine, rows);
	}

	private static bool OnScreen(Vector3 at)
	{
		return at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height;
	}

	private static Vector3 ToScreen(Vector3 world)
	{
		Vector3 camera = Camera.main.transform.position;
		return new Vector3(world.x - camera.x + Screen.width / 2, world.y - camera.y + Screen.height / 2, 0);
	}
}
