// Stand-in for the Scoreoid leaderboard service: a small HTTP server on 127.0.0.1 that keeps
// players and scores in memory and answers GameGUI's four calls in XML computed from them.
// Usage: dotnet run --project stubs/Scoreoid -- PORT
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public sealed class ScoreoidServer : IDisposable {
	readonly HttpListener listener = new HttpListener();
	// Every score posted, by player, in the order they came.
	readonly Dictionary<string, List<int>> players = new Dictionary<string, List<int>>();

	public ScoreoidServer(int port) {
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public static void Main(string[] args) {
		using (new ScoreoidServer(int.Parse(args[0]))) {
			Console.WriteLine("Scoreoid stand-in on http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}

	async Task Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync();
			} catch (Exception) {
				return;
			}
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			string reply;
			lock (players)
				reply = Answer(context.Request.Url.Segments.Last(), form);
			byte[] body = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "text/xml";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	string Answer(string method, NameValueCollection form) {
		string name = form["username"] ?? "";
		switch (method) {
		case "createPlayer":
			if (players.ContainsKey(name))
				return Error("A player with that username already exists");
			players[name] = new List<int>();
			if (form["score"] != null)
				players[name].Add(int.Parse(form["score"]));
			return "<success>Player created</success>";
		case "createScore":
			if (!players.ContainsKey(name))
				return Error("No player with that username");
			players[name].Add(int.Parse(form["score"]));
			return "<success>Score created</success>";
		case "getPlayer":
			if (!players.ContainsKey(name))
				return Error("No player with that username");
			return Entry(name, players[name].DefaultIfEmpty(0).Max());
		case "getBestScores":
			IEnumerable<string> best = players.SelectMany(p => p.Value.Select(score => new KeyValuePair<string, int>(p.Key, score)))
				.OrderByDescending(e => e.Value).Take(int.Parse(form["limit"] ?? int.MaxValue.ToString()))
				.Select(e => Entry(e.Key, e.Value));
			return "<scores>" + string.Concat(best) + "</scores>";
		default:
			return Error("Unknown method " + method);
		}
	}

	static string Entry(string name, int score) {
		return "<player username=\"" + SecurityElement.Escape(name) + "\"><score score=\"" + score + "\" /></player>";
	}

	static string Error(string message) {
		return "<error>" + message + "</error>";
	}

	public void Dispose() {
		listener.Close();
	}
}
