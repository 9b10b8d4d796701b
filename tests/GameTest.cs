using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean input and game state and plays through the example's commands.
public abstract class GameTest {
	protected readonly StringWriter output = new StringWriter();

	static GameTest() {
		Levels.Register();
	}

	protected GameTest() {
		Console.SetOut(output);
		Host.Load(1);
		Run("release W", "release Space", "lift", "tilt 0", "steer 0", "frames");
		GameControl.GetInstance().ResetGameData();
		GameControl.GetInstance().VolumeOn = true;
		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	protected static void Run(params string[] lines) {
		foreach (string line in lines)
			Program.Run(line);
	}

	protected static string Screen { get { return string.Join("\n", Host.ScreenRecord); } }

	protected static GameObject Named(string name) { return Host.Objects.First(g => g.name == name); }

	protected static PlayerCar_Script Race(string car) {
		Run("car " + car, "frames");
		return Named(car).GetComponent<PlayerCar_Script>();
	}

	protected static GameGUI Gui { get { return Named("GameGUI").GetComponent<GameGUI>(); } }

	// A pooled traffic vehicle put where the player's car will meet it.
	protected static Car1AIScript Vehicle(int index, Vector3 position) {
		Car1AIScript vehicle = Host.Objects.Where(g => g.name == "Car1(Clone)").ElementAt(index).GetComponent<Car1AIScript>();
		vehicle.transform.position = position;
		vehicle.setPosition(CarDirection.Normal, CarPosition.Center);
		return vehicle;
	}
}
