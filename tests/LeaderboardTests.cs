/*
 * Runs the GameGUI's leaderboard coroutines against a local HTTP server or a closed port, then
 * checks what they store in PlayerPrefs, what they log and the dialog they raise. The constructor
 * points the GUI at a free local port and resets the stored player flag and best score.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest {
	readonly GameGUI gui;

	public LeaderboardTests() {
		Race("FerrariEnzo");
		gui = Gui;
		int port = FreePort();
		gui.ScoreoidUrl = "http://127.0.0.1:" + port + "/";
		PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 0);
		PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, -1);
	}

	/// <summary>
	/// Port 0 lets the system pick a free port; the listener is stopped at once so the test server
	/// can take it.
	/// </summary>
	static int FreePort() {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	object Field(string name) {
		return typeof(GameGUI).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gui);
	}

	/// <summary>
	/// Up to 400 frames with 5 ms pauses give the HTTP task real time to finish; the final assert
	/// fails the test if it never does.
	/// </summary>
	void Until(Func<bool> done) {
		for (int i = 0; i < 400 && !done(); i++) {
			Run("frames");
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	void Post(int score, System.Collections.IEnumerator call, Func<bool> done) {
		GameControl.score = score;
		gui.StartCoroutine(call);
		Until(done);
	}

	[Fact]
	public void CallsStoreThePlayerAndTheBestScoreFromWhatWasPosted() {
		using (new ScoreoidServer(new Uri(gui.ScoreoidUrl).Port)) {
			Post(70, gui.CreatePlayer("ann"), () => PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY) == 1);
			Assert.Equal("ann", PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY));
			// Each created player logs Request Completed!, so a second match marks bob's creation
			// as done.
			Post(90, gui.CreatePlayer("bob"), () => Regex.Matches(output.ToString(), "Request Completed!").Count == 2);
			Post(0, gui.CreatePlayer("ann"), () => (bool)Field("ShowDialog"));
			Assert.Equal("ann already exists enter another name.", Field("lblString"));
			Post(40, gui.SendScore("ann"), () => output.ToString().Contains("request completed!: <success>"));
			Post(0, gui.GetPlayer(), () => output.ToString().Contains("request completed!: <error>"));
			// The constructor set -1, so any change means the reply was stored; 90 is bob's score,
			// the highest posted.
			Post(0, gui.GetBestScore(), () => PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY) != -1);
			Assert.Equal(90, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
			Assert.Equal("bob", PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY));
		}
	}

	[Fact]
	public void CallsWithTheServerDownLogAnErrorAndStoreNothing() {
		// No server listens on the port here, so each call logs a WWW Error and stores nothing.
		Post(70, gui.CreatePlayer("ann"), () => output.ToString().Contains("WWW Error"));
		Post(0, gui.GetBestScore(), () => Regex.Matches(output.ToString(), "WWW Error").Count == 2);
		Assert.Equal(0, PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY));
		Assert.Equal(-1, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
	}

	[Fact]
	public void CheckInternetTellsWhetherTheMachineHasANonLoopbackAddress() {
		bool expected = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
			.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a.Address));
		Assert.Equal(expected, gui.CheckInternet());
	}
}
