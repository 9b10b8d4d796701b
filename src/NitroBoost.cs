using UnityEngine;

/// <summary>
/// On the nitro: the player's car driving through it starts the boost.
/// </summary>
public class NitroBoost : MonoBehaviour {
	//Kept because a hidden object can't be found by name
	static GameObject nitro;

	public void Awake() {
		nitro = gameObject;
	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == GameControl.PlayerCar) {
			GameControl.NosCollected = true;
			gameObject.SetActive(false);
		}
	}

	//Shows the nitro again once it is placed anew
	public static void Reset() {
		nitro.SetActive(true);
	}
}
