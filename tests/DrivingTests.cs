/*
 * Drives the FerrariEnzo with keys, pedal touches, tilt and steering, then checks its speed,
 * gears, torques, sound pitch and x position.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest {
	readonly PlayerCar_Script car;

	public DrivingTests() {
		car = Race("FerrariEnzo");
	}

	Rigidbody Body { get { return car.GetComponent<Rigidbody>(); } }

	[Fact]
	public void HoldingWShiftsUpPastSixtyAndSpaceBrakes() {
		Run("hold W");
		for (int frame = 0; frame < 300; frame++) {
			Run("frames");
			// Each frame of held throttle keeps the engine sound's pitch between 1 and 2.
			Assert.InRange(car.audio.pitch, 1, 2);
		}
		Assert.True(Body.velocity.z > 60);
		Assert.True(car.CurrentGear > 0);
		Run("release W", "hold Space", "frames 60");
		// Space sets 4000 brake torque; the body stops at 0 and is never pushed backwards.
		Assert.Equal(4000, car.BackRightWheel.brakeTorque);
		Assert.Equal(0, Body.velocity.z);
	}

	[Fact]
	public void NoPedalGivesNoTorqueAboveSixty() {
		Body.velocity = new Vector3(0, 0, 70);
		Run("frames");
		Assert.Equal(0, car.FrontRightWheel.motorTorque);
		Body.velocity = new Vector3(0, 0, 30);
		Run("frames");
		Assert.True(car.FrontRightWheel.motorTorque > 0);
	}

	[Fact]
	public void GearsShiftDownAsTheRpmFalls() {
		Body.velocity = new Vector3(0, 0, 50);
		Run("frames 2");
		Assert.Equal(1, car.CurrentGear);
		Body.velocity = new Vector3(0, 0, 20);
		Run("frames 2");
		Assert.Equal(0, car.CurrentGear);
	}

	[Fact]
	public void PedalsSetTheTopSpeedAndBrakesUntilLifted() {
		// Both pedal touches at once: the throttle raises topSpeed to 260 and the engine torque to
		// 800, while the brake puts 1000 on the back wheels.
		Run("touch 340 650", "touch 930 650", "frames");
		Assert.Equal(260, car.topSpeed);
		Assert.Equal(800, car.EngineTorque);
		Assert.Equal(1000, car.BackLeftWheel.brakeTorque);
		Run("lift", "frames");
		Assert.Equal(60, car.topSpeed);
		Assert.Equal(0, car.BackLeftWheel.brakeTorque);
		Run("touch 340 650", "touch 930 650", "frames");
		Host.Slide(640, 300);
		Run("frames", "lift", "frames");
		Assert.Equal(60, car.topSpeed);
		Assert.Equal(0, car.BackLeftWheel.brakeTorque);
	}

	[Fact]
	public void TiltAndAxisSteerWithinTheRoad() {
		Run("tilt 0.1", "frames 30");
		// From the start x of -57.5, 30 frames of 0.1 tilt move the car 7.5 to the right.
		Assert.Equal(-57.5f + 7.5f, car.transform.position.x, 2);
		Run("tilt 0", "steer -0.2", "frames 30");
		Assert.Equal(-55f, car.transform.position.x, 2);
		Run("steer 1", "frames 120");
		// However long it steers, x stops at -38 one way and -79 the other, so these are the ends
		// of the road the car is kept on.
		Assert.Equal(-38f, car.transform.position.x);
		Run("steer 0", "tilt -1", "frames 120");
		Assert.Equal(-79f, car.transform.position.x);
	}

	[Fact]
	public void TiltFiltersSmoothTheReading() {
		Run("tilt 0.3");
		Assert.Equal(0.001f, car.LowPassFilterAccelerometer().x, 5);
		Vector3 target = new Vector3(1, 2, 3);
		// With false the reading moves 0.8 of the way from 0 to the target's 2, giving 1.6; with
		// true it takes the target's 2.
		Assert.Equal(1.6f, car.lowPassFilter(target, Vector3.zero, 0.8f, false).y, 5);
		Assert.Equal(2f, car.lowPassFilter(target, Vector3.zero, 0.8f, true).y, 5);
	}
}
