using UnityEngine;

/// <summary>
/// Keeps what the menu and the race share: the chosen car, score, coins, boost, nitro and crash
/// state, the speed limits, the PlayerPrefs keys and the lanes of the road. One instance, made on
/// first use.
/// </summary>
public class GameControl {
	private static GameControl instance;

	//Object name of the chosen car
	public static string PlayerCar = "FerrariEnzo";
	public static bool isBoosted;
	public static bool NosCollected;
	public static int score;
	public static int coins;

	//PlayerPrefs keys
	public const string BEST_SCORE_KEY = "BestScore";
	public const string GAME_BESTSCORE_KEY = "GameBestScore";
	public const string GAME_BESTSCORED_PLAYER_KEY = "GameBestScoredPlayer";
	public const string COINS_KEY = "Coins";
	public const string PLAYER_NAME_KEY = "PlayerName";
	public const string PLAYER_EXISTS_KEY = "PlayerExists";

	//Lanes of the road, which runs from x -79 to -38 with +x to the right
	public const float CarPosRight = -42.75893f, CarPosCenter = -57.45959f, CarPosLeft = -72.72135f;
	public const float TruckPosRight = -43.2185f, TruckPosCenter = -58.78091f, TruckPosLeft = -72.46499f;
	public const float CarPosY = 0, TruckPosY = 0;

	public bool VolumeOn = true;
	public bool isCrashed;
	public int Speed;
	public int NormalSpeed;
	public int TopSpeed;

	public static GameControl GetInstance() {
		if (instance == null)
			instance = new GameControl();
		return instance;
	}

	/// <summary>
	/// Scales a font size given for a 480-pixel-wide screen to the current screen width.
	/// </summary>
	public static int GetFontSize(int size) {
		return size * Screen.width / 480;
	}

	//Speed is the normal one until a boost raises it
	public void SetSpeedLimits(int normal, int top) {
		NormalSpeed = normal;
		TopSpeed = top;
		Speed = normal;
	}

	public void AddScore(int points) {
		score += points;
	}

	/// <summary>
	/// Puts score, coins, boost, nitro and the crash back to their start for a new run.
	/// </summary>
	public void ResetGameData() {
		score = 0;
		coins = 0;
		isBoosted = false;
		NosCollected = false;
		isCrashed = false;
	}
}
