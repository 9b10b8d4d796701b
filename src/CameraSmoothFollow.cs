using UnityEngine;

/// <summary>
/// Eases the camera toward a point behind and above the chosen car.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 2.0f;
	private Transform target;

	public void Start() {
		target = GameObject.Find(GameControl.PlayerCar).transform;
	}

	public void LateUpdate() {
		Vector3 wantedPosition = target.position - Vector3.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
	}
}
