// Stand-in for the ride-sharing server (its unity/*.php scripts and replays/ folder): an HTTP server on 127.0.0.1 keeping uploaded rides, in memory or in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public class ReplayServer : IDisposable
{
	class Ride { public string File, Name, Player; public int Score, Votes, Insane; public byte[] Data; }

	readonly List<Ride> rides = new List<Ride>();
	readonly Dictionary<string, int[]> totals = new Dictionary<string, int[]>();   // player index: all votes, all insane marks
	readonly HttpListener listener = new HttpListener();
	readonly Random random = new Random();
	readonly string folder;

	public string Url { get; }

	// With a folder, the rides are kept there (rides.txt and one file a ride) and come back at the next start.
	public ReplayServer(string folder = null)
	{
		this.folder = folder;
		if (folder != null && File.Exists(Path.Combine(folder, "rides.txt")))
			foreach (string[] w in File.ReadAllLines(Path.Combine(folder, "rides.txt")).Select(l => l.Split(' ')))
				if (w[0] == "totals") totals[w[1]] = new[] { int.Parse(w[2]), int.Parse(w[3]) };
				else rides.Add(new Ride { File = w[0], Player = w[1], Score = int.Parse(w[2]), Votes = int.Parse(w[3]), Insane = int.Parse(w[4]), Name = w[5], Data = File.ReadAllBytes(Path.Combine(folder, w[0])) });
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
			byte[] reply = Answer(context.Request.Url.AbsolutePath, Form(context.Request));
			Save();
			if (reply == null) context.Response.StatusCode = 404;
			else context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	byte[] Answer(string path, Dictionary<string, byte[]> form)
	{
		Func<string, string> field = name => form.TryGetValue(name, out byte[] v) ? Encoding.UTF8.GetString(v) : "";
		string player = field("playerIndex");
		Ride ride = rides.Find(r => r.File == field("replayName"));
		switch (path)
		{
			case "/unity/upload2.php":
				// A player keeps four rides: a fifth replaces the oldest, while the totals stay.
				if (rides.Count(r => r.Player == player) >= 4) rides.Remove(rides.First(r => r.Player == player));
				int.TryParse(field("score"), out int score);
				rides.Add(new Ride { File = field("replayName"), Name = field("playerName"), Player = player, Score = score, Data = form.GetValueOrDefault("file", new byte[0]) });
				return Text("uploaded");
			case "/unity/GETreplays.php":
				int.TryParse(field("score"), out int near);
				return List(player, Rivals(player).OrderBy(r => Math.Abs(r.Score - near)));
			case "/unity/GETreplaysInsane.php":
				return List(player, Rivals(player).Where(r => r.Insane > 0).OrderBy(r => random.Next()));
			case "/unity/GETreplaysBest.php":
				return List(player, Rivals(player).OrderByDescending(r => r.Votes));
			case "/unity/uploadvote.php":
			case "/unity/uploadinsane.php":
				if (ride == null) return Text("no ride");
				bool vote = path.EndsWith("vote.php");
				if (vote) ride.Votes++; else ride.Insane++;
				Totals(ride.Player)[vote ? 0 : 1]++;
				return Text("counted");
			case "/unity/delete_newplayers.php":
				// A new player has only registered (an empty ride file sent at the first start) and was never rated.
				var fresh = rides.GroupBy(r => r.Player).Where(g => g.All(r => r.Data.Length == 0) && Totals(g.Key).Sum() == 0).Select(g => g.Key).ToList();
				rides.RemoveAll(r => fresh.Contains(r.Player));
				return Text("deleted " + fresh.Count);
		}
		Ride file = path.StartsWith("/replays/") ? rides.Find(r => r.File == path.Substring(9)) : null;
		return file?.Data;
	}

	void Save()
	{
		if (folder == null) return;
		Directory.CreateDirectory(folder);
		foreach (Ride r in rides) File.WriteAllBytes(Path.Combine(folder, r.File), r.Data);
		File.WriteAllLines(Path.Combine(folder, "rides.txt"), rides.Select(r => string.Join(" ", r.File, r.Player, r.Score, r.Votes, r.Insane, r.Name))
			.Concat(totals.Select(t => string.Join(" ", "totals", t.Key, t.Value[0], t.Value[1]))));
	}

	IEnumerable<Ride> Rivals(string player) { return rides.Where(r => r.Player != player && r.Data.Length > 0); }

	int[] Totals(string player)
	{
		if (!totals.ContainsKey(player)) totals[player] = new int[2];
		return totals[player];
	}

	// The player's best ride (name, votes, insane, score), the player's totals, then up to four rivals (file, name, votes, insane).
	byte[] List(string player, IEnumerable<Ride> rivals)
	{
		Ride best = rides.Where(r => r.Player == player).OrderByDescending(r => r.Score).FirstOrDefault()
			?? new Ride { Name = "NewPlayer" };
		var words = new List<object> { best.Name, best.Votes, best.Insane, best.Score, Totals(player)[0], Totals(player)[1] };
		foreach (Ride r in rivals.Take(4)) words.AddRange(new object[] { r.File, r.Name, r.Votes, r.Insane });
		return Text(string.Join(" ", words));
	}

	static byte[] Text(string s) { return Encoding.UTF8.GetBytes(s); }

	// WWWForm's two bodies: url-encoded fields, or multipart parts (a part with a file name wins over a field of its name).
	static Dictionary<string, byte[]> Form(HttpListenerRequest request)
	{
		var body = new MemoryStream();
		request.InputStream.CopyTo(body);
		byte[] all = body.ToArray();
		var form = new Dictionary<string, byte[]>();
		string type = request.ContentType ?? "";
		int b = type.IndexOf("boundary=");
		if (b < 0)
		{
			foreach (string pair in Encoding.UTF8.GetString(all).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				form[WebUtility.UrlDecode(kv[0])] = Text(WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : ""));
			}
			return form;
		}
		byte[] mark = Encoding.ASCII.GetBytes("\r\n--" + type.Substring(b + 9).Trim('"'));
		all = Text("\r\n").Concat(all).ToArray();
		for (int at = Find(all, mark, 0), next; at >= 0 && (next = Find(all, mark, at + mark.Length)) >= 0; at = next)
		{
			int head = at + mark.Length, content = Find(all, Text("\r\n\r\n"), head) + 4;
			string header = Encoding.UTF8.GetString(all, head, content - head);
			string name = Regex.Match(header, "\\bname=\"?([^\";\r]*)").Groups[1].Value;
			if (header.Contains("filename=") || !form.ContainsKey(name)) form[name] = all[content..next];
		}
		return form;
	}

	static int Find(byte[] data, byte[] part, int from)
	{
		int i = data.AsSpan(from).IndexOf(part);
		return i < 0 ? -1 : i + from;
	}

	public void Dispose() { listener.Close(); }
}
