/*
 * Tests of the RoadStream race that use the GameTest harness. Each test gets a fresh race from the
 * constructor, moves or pushes the player car, advances frames with Run, and then checks scene
 * objects and GameControl's static state. Place moves the car to a point on the road. PlacedAhead
 * also checks that a spawned object sits in a car lane within a z window ahead of the car.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoadTests : GameTest {
	/// <summary>
	/// These are the exact x values of the car lanes, and lane checks compare positions to them by
	/// equality.
	/// </summary>
	static readonly float[] Lanes = { GameControl.CarPosLeft, GameControl.CarPosCenter, GameControl.CarPosRight };
	readonly PlayerCar_Script car;

	public RoadTests() {
		car = Race("RoadStream");
	}

	void Place(float z) {
		// Only z varies, so each placement depends only on the distance along the road.
		car.transform.position = new Vector3(-57.5f, 0, z);
	}

	// Drives the car to z and checks that the named object was placed in a lane within the range ahead.
	Transform PlacedAhead(float z, string name, float nearest, float farthest) {
		Place(z);
		Run("frames");
		Transform placed = Named(name).transform;
		Assert.InRange(placed.position.z, z + nearest, z + farthest);
		Assert.Contains(placed.position.x, Lanes);
		return placed;
	}

	[Fact]
	public void NitroIsPlacedAheadAndGivesTwoSecondsOfBoost() {
		// From z 700 the nitro must land between z 1100 and 1149.
		Transform nitro = PlacedAhead(700, "Nitro", 400, 449);

		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		// Moving the nitro onto the car triggers the pickup without driving to it.
		nitro.position = car.transform.position;
		Run("frames 3");
		Assert.False(nitro.gameObject.activeSelf);
		Assert.True(GameControl.isBoosted);
		Assert.True(car.transform.Find("NosBoost").gameObject.activeSelf);
		int score = GameControl.score;
		Run("frames");
		// While boosted, a single frame adds exactly 21 to the score.
		Assert.Equal(score + 21, GameControl.score);
		Run("frames 120");
		Assert.False(GameControl.isBoosted);
	}

	[Fact]
	public void CoinsAreCollectedOnceAndShownAgainAtTheNextPlacement() {
		Transform pyramid = PlacedAhead(650, "CoinPyramid", 300, 399);
		// The CoinPyramid and its child group named Pyramid share the same z.
		Assert.Equal(pyramid.position.z, Named("Pyramid").transform.position.z);

		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 60);
		pyramid.position = car.transform.position;
		Run("frames 30");
		// The pyramid overlaps the car for 30 frames but yields only five coins, so each coin
		// counts once.
		Assert.Equal(5, GameControl.coins);
		Assert.All(Named("Pyramid").transform.Cast<Transform>(), coin => Assert.False(coin.gameObject.activeSelf));
		// Reaching z 1400 triggers the next placement, which reactivates every coin.
		Place(1400);
		Run("frames");
		Assert.All(Named("Pyramid").transform.Cast<Transform>(), coin => Assert.True(coin.gameObject.activeSelf));
	}

	[Fact]
	public void TrafficIsPlacedAheadAndDrivesOnInALane() {
		Place(300);
		Run("frames");
		// Single throws unless exactly one active clone exists.
		GameObject vehicle = Host.Objects.Single(g => g.name.EndsWith("(Clone)") && g.activeSelf);
		float z = vehicle.transform.position.z;
		Assert.InRange(z, 350, 450);
		Run("frames 120");
		// At zero decimals, 120 frames must carry the vehicle forward by two times its speed.
		Assert.Equal(z + 2 * vehicle.GetComponent<Car1AIScript>().speed, vehicle.transform.position.z, 0);
		float x = vehicle.transform.position.x;
		// Traffic may also be trucks, which use their own lane x values.
		Assert.Contains(Lanes.Concat(new[] { GameControl.TruckPosLeft, GameControl.TruckPosCenter, GameControl.TruckPosRight }), lane => lane == x);
	}

	[Theory]
	[InlineData(CarDirection.Right, CarPosition.Left, GameControl.CarPosCenter)]
	[InlineData(CarDirection.Left, CarPosition.Center, GameControl.CarPosLeft)]
	[InlineData(CarDirection.Normal, CarPosition.Right, GameControl.CarPosRight)]
	public void VehiclesChangeToTheNextLaneTheirWay(CarDirection direction, CarPosition lane, float expected) {
		Car1AIScript vehicle = Vehicle(0, new Vector3(GameControl.CarPosCenter, 0, 500));
		vehicle.setPosition(direction, lane);
		Run("frames 180");
		Assert.Equal(expected, vehicle.transform.position.x);
	}

	[Fact]
	public void TracksAreRecycledInTheirCycle() {
		Place(5230);
		Run("frames");
		// From z 5230 the desert track moves to 5112 + 2556 = 7668, and from 7790 the grass track
		// moves to 10224.
		Assert.Equal(5112 + 2556, Named("TrackDesert").transform.position.z);
		Place(7790);
		Run("frames");
		Assert.Equal(7668 + 2556, Named("TrackGrass").transform.position.z);
		Assert.Equal(5112, Named("TrackSnow").transform.position.z);
	}

	[Fact]
	public void NearMissScoresAndItsTextIsEmptiedByTheTimer() {
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Run("frames");
		// The vehicle is placed 6 to the side and 2 ahead, close enough to score but not to
		// collide.
		Vehicle(0, car.transform.position + new Vector3(6, 0, 2));
		int score = GameControl.score;
		Run("frames");
		Assert.Equal(score + 11, GameControl.score);
		Text crossing = GameObject.Find("Canvas/CrossingScore").GetComponent<Text>();
		Assert.Equal("+Score 300", crossing.text);
		// Removing the passed car lets the timer clear the text.
		Host.Objects.First(g => g.name == "Car1(Clone)").SetActive(false);
		Run("frames 300");
		Assert.Equal("", crossing.text);
		Assert.False(car.hitCar2.activeSelf);
	}

	[Fact]
	public void ThirdHitCrashesAndOneCollisionCountsOnceUntilItExits() {
		// The flag is reset so the test can see the crash set it to 1.
		PlayerPrefs.SetInt("GameOver", 0);
		Run("hold W");
		for (int hit = 0; hit < 3; hit++) {
			Assert.False(GameControl.GetInstance().isCrashed);
			// Each hit overlaps for three frames and is then disabled so the collision exits, and
			// only the third hit may crash.
			Car1AIScript vehicle = Vehicle(hit, car.transform.position);
			Run("frames 3");
			vehicle.gameObject.SetActive(false);
			Run("frames");
		}
		Assert.True(GameControl.GetInstance().isCrashed);
		Assert.Contains("RoadStream plays crash once", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Run("frames 60");
		// After the crash the brakes hold at 8000 and forward speed drops to zero.
		Assert.Equal(8000, car.BackRightWheel.brakeTorque);
		Assert.Equal(0, car.GetComponent<Rigidbody>().velocity.z);
	}
}
