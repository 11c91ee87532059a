// Stand-in for the video service's Data API: a small HTTP server on 127.0.0.1, on a port chosen when
// it starts, over the catalogue in videos.json. It answers /youtube/v3/search, /youtube/v3/videos and
// blank PNG thumbnails; point WWW at it with World.Redirects["https://www.googleapis.com"] = BaseAddress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

public class VideoDataServer : IDisposable
{
	private class Video
	{
		public string id { get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public string date { get; set; }
		public string duration { get; set; }
		public string category { get; set; }
		public Dictionary<string, string> statistics { get; set; }
	}

	private readonly HttpListener listener = new HttpListener ();
	private readonly Video[] videos;

	public string BaseAddress { get; }

	public VideoDataServer ()
	{
		videos = JsonSerializer.Deserialize<Video[]> (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "videos.json")));
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		listener.Prefixes.Add (BaseAddress + "/");
		listener.Start ();
		Task.Run (Serve);
	}

	public void Dispose ()
	{
		listener.Close ();
	}

	private async Task Serve ()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync ();
			} catch (Exception) {
				return;
			}
			Answer (context);
		}
	}

	private void Answer (HttpListenerContext context)
	{
		System.Collections.Specialized.NameValueCollection query = context.Request.QueryString;
		string path = context.Request.Url.AbsolutePath;
		object answer = null;
		byte[] body = null;
		if (path == "/youtube/v3/search") {
			answer = new { items = Search (query ["q"] ?? string.Empty, query ["order"], query ["category"], int.Parse (query ["maxResults"] ?? "5")).Select (v => new {
				id = new { videoId = v.id },
				snippet = new { v.title, v.description, publishedAt = v.date, thumbnails = new { @default = new { url = BaseAddress + "/thumbs/" + v.id + ".png" } } }
			}) };
		} else if (path == "/youtube/v3/videos") {
			answer = new { items = videos.Where (v => v.id == query ["id"]).Select (v => new { v.id, contentDetails = new { v.duration }, v.statistics }) };
		} else if (path.StartsWith ("/thumbs/")) {
			body = new Texture2D (120, 90).EncodeToPNG ();
			context.Response.ContentType = "image/png";
		} else {
			context.Response.StatusCode = 404;
		}
		if (answer != null) {
			body = JsonSerializer.SerializeToUtf8Bytes (answer);
			context.Response.ContentType = "application/json";
		}
		if (body != null) {
			context.Response.OutputStream.Write (body, 0, body.Length);
		}
		context.Response.Close ();
	}

	// The videos whose title or description hold every word of q, newest first with order=date.
	private IEnumerable<Video> Search (string q, string order, string category, int maxResults)
	{
		string[] words = q.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		IEnumerable<Video> found = videos.Where (v => words.All (w => (v.title + " " + v.description).IndexOf (w, StringComparison.OrdinalIgnoreCase) >= 0));
		if (!string.IsNullOrEmpty (category)) {
			found = found.Where (v => v.category == category);
		}
		if (order == "date") {
			found = found.OrderByDescending (v => DateTime.Parse (v.date));
		}
		return found.Take (maxResults);
	}
}
