using UnityEngine;

/// <summary>
/// On each coin of the pyramid: the player's car driving through it collects it.
/// </summary>
public class CoinCollisionDetection : MonoBehaviour {
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == GameControl.PlayerCar) {
			GameControl.coins += 1;
			gameObject.SetActive(false);
		}
	}

	//Shows the collected coins again once the pyramid is placed anew
	public static void Reset() {
		foreach (Transform coin in GameObject.Find("Pyramid").transform)
			coin.gameObject.SetActive(true);
	}
}
