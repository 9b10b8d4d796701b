// The start: plays the host. It builds level 0, then reads commands, one a line, from standard
// input and prints what the game shows; see the README for the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Levels.Register();
		Host.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	static float Number(string[] words, int index) {
		return float.Parse(words[index], CultureInfo.InvariantCulture);
	}

	public static void Run(string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch ((words.Length > 0) ? words[0] : "") {
		case "frames":
			for (int i = (words.Length > 1) ? int.Parse(words[1]) : 1; i > 0; i--)
				Host.Frame();
			break;
		case "click": Host.Click(Number(words, 1), Number(words, 2)); break;
		case "touch": Host.Touch(Number(words, 1), Number(words, 2)); break;
		case "lift": Host.Lift(); break;
		case "hold": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), true); break;
		case "release": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), false); break;
		case "tilt": Host.Tilt(Number(words, 1)); break;
		case "steer": Host.Steer(Number(words, 1)); break;
		case "car":
			// The car-choice level's part: it names the car and starts the race.
			if (Application.loadedLevel != 1 || !Levels.Cars.Contains(words[1])) {
				Console.WriteLine("No car " + words[1] + " to choose here");
				break;
			}
			GameControl.PlayerCar = words[1];
			Host.Load(2);
			break;
		case "screen":
			foreach (string drawn in Host.ScreenRecord)
				Console.WriteLine(drawn);
			break;
		case "where":
			GameObject found = Host.Objects.FirstOrDefault(g => g.name == words[1]);
			Console.WriteLine((found == null) ? "No " + words[1] : words[1] + " at " + found.transform.position + (found.activeInHierarchy ? ", active" : ", inactive"));
			break;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
		}
	}
}
