/*
 * Plays the menu level: the sound toggle, the about window and its buttons, the Play button's
 * loading screen, and the car choice that the race then uses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	public MenuTests() {
		// The base constructor loads level 1; this loads level 0 instead.
		Host.Load(0);
		Run("frames");
	}

	[Fact]
	public void SoundToggleTurnsVolumeOffAndOnAndPlayLoadsTheCarChoice() {
		Run("click 1190 50", "frames");
		Assert.Contains("Toggle btnSoundPressed", Screen);
		Assert.False(GameControl.GetInstance().VolumeOn);
		Run("click 1190 50", "frames");
		Assert.Contains("Toggle btnSound ", Screen);
		Assert.True(GameControl.GetInstance().VolumeOn);

		// Sound is turned off before Play, so the race that follows starts with the audio paused.
		Run("click 1190 50", "frames", "click 1100 600", "frames");
		Assert.Contains("DrawTexture LoadingBg 0,0,1280,720", Screen);
		Assert.Contains("Label Loading...", Screen);
		Assert.DoesNotContain("plll", Screen);
		Assert.Equal(1, Application.loadedLevel);
		Race("FerrariEnzo");
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void AboutWindowOpensMoreAppsAndCloses() {
		Run("click 1090 50", "frames");
		Assert.Contains("DrawTexture aboutus", Screen);
		// The about window's more-apps button opens a web address.
		Run("click 950 600", "frames");
		Assert.Contains("Opening https://", output.ToString());
		Run("click 150 690", "frames");
		Assert.DoesNotContain("aboutus", Screen);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ChosenCarAloneRacesWithItsLimitsCameraAndEngine() {
		Run("click 1100 600", "frames");
		PlayerCar_Script car = Race("Murcilago");
		// Of all the cars, only the chosen one is active in the race.
		Assert.Equal(new[] { "Murcilago" }, Levels.Cars.Where(name => Named(name).activeInHierarchy));
		Assert.Equal(150, GameControl.GetInstance().NormalSpeed);
		Assert.Equal(280, GameControl.GetInstance().TopSpeed);
		Assert.Equal(PlayerCars.MURCILAGO, car.PlayerCar);
		Assert.True(Gui.innerViewMurcilago.enabled);
		Assert.False(Gui.innerViewFerrari.enabled || Gui.innerViewroadStream.enabled);
		Assert.Contains("car122 plays", output.ToString());
	}

	[Fact]
	public void UnknownCarIsRefused() {
		string chosen = GameControl.PlayerCar;
		Host.Load(1);
		// An unknown car name is refused with a message and leaves the chosen car as it was.
		Run("car Beetle", "frames");
		Assert.Contains("No car Beetle", output.ToString());
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(chosen, GameControl.PlayerCar);
	}
}
