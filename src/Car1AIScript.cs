using UnityEngine;

/// <summary>
/// Drives a pooled traffic car along +z at its own speed. A Right or Left direction slides it to
/// the next lane that way, where it stays.
/// </summary>
public class Car1AIScript : MonoBehaviour {
	public float speed = 30;
	public float sideSpeed = 10;
	float laneX;

	//Called by the player's car after it moved this vehicle ahead of it
	public void setPosition(CarDirection direction, CarPosition position) {
		float[] lanes = Lanes();
		int lane = (position == CarPosition.Left) ? 0 : (position == CarPosition.Center) ? 1 : 2;
		if (direction == CarDirection.Right)
			lane++;
		else if (direction == CarDirection.Left)
			lane--;
		laneX = lanes[lane];
		gameObject.SetActive(true);
	}

	//Lane x values from left to right
	public virtual float[] Lanes() {
		return new float[] { GameControl.CarPosLeft, GameControl.CarPosCenter, GameControl.CarPosRight };
	}

	public void Update() {
		Vector3 pos = transform.position;
		pos.z += speed * Time.deltaTime;
		pos.x = Mathf.MoveTowards(pos.x, laneX, sideSpeed * Time.deltaTime);
		transform.position = pos;
	}
}
