/*
 * Checks the race HUD and its dialogs: HUD labels and textures, the boost button and speed cap,
 * coin and best-score saving on game over, and the pause dialog's freeze, resume, restart and menu
 * buttons. Each test drives the game through Run commands such as clicks, touches and frame
 * counts, then reads the screen record, PlayerPrefs, Time.timeScale and AudioListener.pause.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest {
	readonly PlayerCar_Script car;

	public DialogTests() {
		car = Race("FerrariEnzo");
		// Saved coins start at 10 and this round's at 3, so every path that saves the coins leaves
		// 13 in PlayerPrefs, while the pause menu's exit leaves 10.
		PlayerPrefs.SetInt(GameControl.COINS_KEY, 10);
		GameControl.coins = 3;
	}

	[Fact]
	public void HudShowsScoreCoinsNeedleBoostAndPause() {
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 100);
		Run("frames");
		Assert.Contains("Label " + GameControl.score + " ", Screen);
		Assert.Contains("Label 3 ", Screen);
		Assert.Matches("DrawTexture Needle .* angle -62$", Host.ScreenRecord.Find(line => line.Contains("Needle")));
		Assert.Contains("DrawTexture Boost ", Screen);
		Assert.Contains("Button Pause", Screen);
		GameControl.isBoosted = true;
		Run("frames");
		Assert.Contains("DrawTexture BoostSelected", Screen);
	}

	[Fact]
	public void BoostButtonBoostsWhileHeldAndTheCapHoldsWithout() {
		// The touch lands on the boost button, which holds the speed at 260 while it is down.
		Run("touch 1150 590", "frames");
		Assert.True(GameControl.isBoosted);
		Assert.Equal(260, GameControl.GetInstance().Speed);
		Run("lift", "frames");
		Assert.False(GameControl.isBoosted);
		Rigidbody body = car.GetComponent<Rigidbody>();
		// A sideways drift and a speed over the cap: one frame later x is 0 and z is cut to 120,
		// the normal speed of this car.
		body.velocity = new Vector3(3, 0, 200);
		Run("frames");
		Assert.Equal(0, body.velocity.x);
		Assert.Equal(120, body.velocity.z);
		Assert.Equal(120, GameControl.GetInstance().Speed);
	}

	void GameOver(int bestScore) {
		PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, bestScore);
		GameControl.score = 100;
		GameControl.GetInstance().isCrashed = true;
		Run("frames 70");
	}

	[Fact]
	public void GameOverSavesANewBestScoreAndRestartSavesTheCoins() {
		GameOver(5);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("DrawTexture BigFrameBg 72,0,", Screen);
		Assert.Equal(100, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
		// Two 100 labels: the round's score and the best score, which 100 has replaced.
		Assert.Equal(2, Regex.Matches(Screen, "Label 100 ").Count);
		Assert.Contains("Label 3 ", Screen);
		Run("click 480 670", "frames");
		Assert.Contains("DrawTexture LoadingBg", Screen);
		Assert.Equal(13, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		Assert.Equal(0, GameControl.score);
		Assert.False(GameControl.GetInstance().isCrashed);
		Assert.Equal(2, Regex.Matches(output.ToString(), "Loading level 2").Count);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverKeepsAHigherBestScoreAndMenuSavesTheCoins() {
		GameOver(500);
		Assert.Equal(500, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
		Assert.Contains("Label 500 ", Screen);
		Assert.True(AudioListener.pause);
		Run("click 680 670", "frames");
		Assert.Contains("Label Loading...", Screen);
		Assert.Equal(13, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeBringsTheHudBack() {
		PlayerPrefs.SetInt("Pause", 0);
		Run("click 1240 120", "frames");
		Assert.True(AudioListener.pause);
		Run("frames 40");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		Assert.Contains("DrawTexture PauseDlgBg 574.4,0,", Screen);
		Run("click 850 250", "frames");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Run("frames 40");
		Assert.Contains("Button Pause", Screen);
		Assert.DoesNotContain("PauseDlgBg", Screen);
		// Resume pressed only 11 frames after pause, before the dialog has finished coming in,
		// still brings back time and the HUD.
		Run("click 1240 120", "frames 11", "click 1100 250", "frames 60");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Button Pause", Screen);
	}

	[Fact]
	public void PauseRestartReloadsAndMenuLeavesWithoutSavingCoins() {
		Run("click 1240 120", "frames 40", "click 950 440", "frames");
		Assert.Contains("DrawTexture LoadingBg", Screen);
		Assert.Equal(2, Regex.Matches(output.ToString(), "Loading level 2").Count);
		GameControl.coins = 3;
		// The pause dialog's menu button loads level 1 without adding the round's 3 coins, so the
		// saved count stays 10.
		Run("frames", "click 1240 120", "frames 40", "click 900 345", "frames");
		Assert.Contains("Label Loading...", Screen);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(10, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}
}
