// Stand-in for the Unity 4.6 engine: input, time, levels, PlayerPrefs, audio, logging and the
// network calls. Audio, logging and opened addresses print a line; WWW posts over real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum KeyCode { Space, W }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static readonly List<Touch> fingers = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static float horizontal;

		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get { return fingers.ToArray(); } }
		public static int touchCount { get { return fingers.Count; } }
		public static Touch GetTouch(int index) { return fingers[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Any other axis name gives 0 here, while Unity throws an ArgumentException for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return (axisName == "Horizontal") ? horizontal : 0; }

		// A touch is Began on its first frame and Stationary after; an Ended one is gone. A key is
		// up only in the frame after its release.
		internal static void NextFrame() {
			keysUp.Clear();
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < fingers.Count; i++)
				fingers[i] = new Touch { position = fingers[i].position, phase = TouchPhase.Stationary };
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// Loads at the end of the frame.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }
	}

	// Kept in a file in the working directory, read at first use and written by Save.
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return HasKey(key) ? int.Parse(Prefs[key]) : 0; }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static string GetString(string key) { return HasKey(key) ? Prefs[key] : ""; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;

		public void Play() { Console.WriteLine(name + " plays " + ((clip != null) ? clip.name : "nothing")); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine(name + " plays " + clip.name + " once"); }
	}

	public static class AudioListener {
		static bool paused;

		public static bool pause {
			get { return paused; }
			set {
				if (value != paused)
					Console.WriteLine(value ? "Audio paused" : "Audio resumed");
				paused = value;
			}
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// An empty body: nothing is drawn, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public sealed class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// A real HTTP POST of the form; a coroutine that yields it resumes once it is done.
	public sealed class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task<string[]> reply;

		public WWW(string url, WWWForm form) {
			reply = Task.Run(async () => {
				try {
					HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					string body = await response.Content.ReadAsStringAsync();
					return new[] { body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase };
				} catch (Exception e) {
					return new[] { "", e.Message };
				}
			});
		}

		public bool isDone { get { return reply.IsCompleted; } }
		public string text { get { return reply.Result[0]; } }
		public string error { get { return reply.Result[1]; } }
	}

	public struct NetworkPlayer {
		public string ipAddress;
	}

	public static class Network {
		// The machine's first non-loopback IPv4 address, or 0.0.0.0 when it has none.
		public static NetworkPlayer player {
			get {
				IPAddress address = NetworkInterface.GetAllNetworkInterfaces()
					.SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
					.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
				return new NetworkPlayer { ipAddress = (address != null) ? address.ToString() : "0.0.0.0" };
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform { }
}
