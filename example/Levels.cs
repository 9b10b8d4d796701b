// The host's part of the game: it builds the three levels as the scenes would hold them. Level 1,
// the car choice, is not in these sources; the example stands in for it (see Program.Run's "car").
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each name is both a car object built by Race and an accepted argument of the "car" command;
/// GameControl.PlayerCar must equal one, since the camera, coins and nitro find the chosen car by
/// its object name.
/// </summary>
public static class Levels {
	public static readonly string[] Cars = { "FerrariEnzo", "Murcilago", "RoadStream" };

	/// <summary>
	/// Must run before Host.Load, which throws for a level with no builder; level 1 builds no
	/// objects and only prints the car names.
	/// </summary>
	public static void Register() {
		Host.Levels[0] = MainMenu;
		Host.Levels[1] = () => Console.WriteLine("Choose a car with \"car NAME\": " + string.Join(", ", Cars));
		Host.Levels[2] = Race;
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is taken relative to that parent; a
	/// null parent leaves a root object.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition) {
		GameObject made = new GameObject(name);
		if (parent != null)
			made.transform.parent = parent;
		made.transform.localPosition = localPosition;
		return made;
	}

	/// <summary>
	/// Returns the owner rather than the collider so that calls can chain an AddComponent onto the
	/// same object.
	/// </summary>
	static GameObject Box(GameObject owner, Vector3 center, Vector3 size, bool isTrigger) {
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		return owner;
	}

	static AudioSource Sound(string name, Transform parent) {
		AudioSource source = Make(name, parent, Vector3.zero).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = name };
		return source;
	}

	static void MainMenu() {
		MainMenuScript menu = Make("MainMenu", null, Vector3.zero).AddComponent<MainMenuScript>();
		menu.BackgroundTexture = Make("BackgroundTexture", null, Vector3.zero).AddComponent<GUITexture>();
		menu.tap = Make("tap", null, Vector3.zero).AddComponent<GUITexture>();
		menu.tapObj = menu.tap.gameObject;
		menu.sound11 = Sound("sound11", null);
	}

	static void Race() {
		GameGUI gui = Make("GameGUI", null, Vector3.zero).AddComponent<GameGUI>();
		gui.innerViewFerrari = Make("InnerViewFerrari", null, Vector3.zero).AddComponent<Camera>();
		gui.innerViewMurcilago = Make("InnerViewMurcilago", null, Vector3.zero).AddComponent<Camera>();
		gui.innerViewroadStream = Make("InnerViewRoadStream", null, Vector3.zero).AddComponent<Camera>();
		// The SCOREOID_URL environment variable, when set, replaces the address GameGUI starts
		// with.
		gui.ScoreoidUrl = Environment.GetEnvironmentVariable("SCOREOID_URL") ?? gui.ScoreoidUrl;
		// The camera starts where CameraSmoothFollow wants it for a car at (-57.5, 0, 0): 10
		// behind and 5 up gives (-57.5, 5, -10), so the first frames don't swing it across the
		// road.
		Make("Camera", null, new Vector3(-57.5f, 5, -10)).AddComponent<CameraSmoothFollow>();

		// Each track is 2556 long; the player recycles them as it drives.
		Transform desert = Make("TrackDesert", null, new Vector3(-58.5f, 0, 0)).transform;
		Make("RoadCollider", Make("Colliders", desert, Vector3.zero).transform, Vector3.zero);
		// Grass starts at z 2556, where the desert ends, and snow at 5112, two track lengths on.
		Make("TrackGrass", null, new Vector3(-58.5f, 0, 2556));
		Make("TrackSnow", null, new Vector3(-58.5f, 0, 5112));

		// Coin i sits at local z 5 × i under the pyramid, so the five trigger coins span world z
		// 300 to 320 in the centre lane.
		Transform pyramid = Make("Pyramid", Make("CoinPyramid", null, new Vector3(GameControl.CarPosCenter, 0.27f, 300)).transform, Vector3.zero).transform;
		for (int i = 0; i < 5; i++)
			Box(Make("Coin" + (i + 1), pyramid, new Vector3(0, 0, 5 * i)), Vector3.zero, new Vector3(2, 2, 2), true).AddComponent<CoinCollisionDetection>();
		Box(Make("Nitro", null, new Vector3(GameControl.CarPosRight, 0.27f, 700)), Vector3.zero, new Vector3(2, 2, 2), true).AddComponent<NitroBoost>();
		Make("CrossingScore", Make("Canvas", null, Vector3.zero).transform, Vector3.zero).AddComponent<Text>();

		// Speeds 40, 35 and 25; each vehicle is made a prefab, so none of them drives until it is
		// instantiated.
		Transform car1 = Vehicle<Car1AIScript>("Car1", 40);
		Transform car2 = Vehicle<Car2AIScript>("Car2", 35);
		Transform truck = Vehicle<TruckAIScript>("Truck", 25);
		foreach (string name in Cars) {
			// All three cars are built at the same start, the chosen one among them; the body box,
			// 4 wide, 2 high and 8 long, is centred 1 up so its bottom rests on y 0.
			GameObject car = Box(Make(name, null, new Vector3(-57.5f, 0, 0)), new Vector3(0, 1, 0), new Vector3(4, 2, 8), false);
			car.AddComponent<Rigidbody>().mass = 8;
			car.AddComponent<AudioSource>().clip = new AudioClip { name = "engine" };
			PlayerCar_Script script = car.AddComponent<PlayerCar_Script>();
			// Front wheels at z +2.5 and back wheels at -2.5, so the car faces +z, the way the
			// traffic drives.
			script.FrontRightWheel = Make("FrontRightWheel", car.transform, new Vector3(1.5f, 0.5f, 2.5f)).AddComponent<WheelCollider>();
			script.FrontLeftWheel = Make("FrontLeftWheel", car.transform, new Vector3(-1.5f, 0.5f, 2.5f)).AddComponent<WheelCollider>();
			script.BackRightWheel = Make("BackRightWheel", car.transform, new Vector3(1.5f, 0.5f, -2.5f)).AddComponent<WheelCollider>();
			script.BackLeftWheel = Make("BackLeftWheel", car.transform, new Vector3(-1.5f, 0.5f, -2.5f)).AddComponent<WheelCollider>();
			script.GearRatio = new float[] { 8, 5, 3.5f, 2.5f };
			script.carBody = Make("carBody", car.transform, Vector3.zero).transform;
			Make("NosBoost", car.transform, new Vector3(0, 0.5f, -4));
			script.RacePedal = Make("RacePedal", car.transform, Vector3.zero).AddComponent<GUITexture>();
			script.BrakePedal = Make("BrakePedal", car.transform, Vector3.zero).AddComponent<GUITexture>();
			script.HitCarText = Make("HitCarText", car.transform, Vector3.zero).AddComponent<GUITexture>();
			script.car111 = Sound("car111", car.transform);
			script.car122 = Sound("car122", car.transform);
			script.car133 = Sound("car133", car.transform);
			script.hitCar2 = Make("hitCar2", car.transform, Vector3.zero);
			script.au_bikeSound = new AudioClip { name = "engine" };
			script.au_crashSound = new AudioClip { name = "crash" };
			script.Car1Model = car1;
			script.Car2Model = car2;
			script.TruckModel = truck;
		}
	}

	// A traffic prefab: its rear and front halves are the boxes that a hit counts on.
	static Transform Vehicle<T>(string name, float speed) where T : Car1AIScript, new() {
		GameObject vehicle = Make(name, null, Vector3.zero);
		vehicle.AddComponent<T>().speed = speed;
		// Each 4-unit box is centred 2 up on its child at z -2 or +2, so together they cover local
		// z -4 to 4 and y 0 to 4.
		Box(Make("Collider1", vehicle.transform, new Vector3(0, 0, -2)), new Vector3(0, 2, 0), new Vector3(4, 4, 4), false);
		Box(Make("Collider2", vehicle.transform, new Vector3(0, 0, 2)), new Vector3(0, 2, 0), new Vector3(4, 4, 4), false);
		// Takes the vehicle and its two colliders out of the scene before Host.Load wakes the
		// level's objects.
		Host.Prefab(vehicle);
		return vehicle.transform;
	}
}
