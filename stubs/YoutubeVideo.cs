// Stand-in for the YoutubeVideo plug-in, which turns a video id into a playable address. No online
// service is asked: the address is built under BaseAddress, a setting.
public class YoutubeVideo
{
	public static string BaseAddress = "http://localhost/videos/";

	public static YoutubeVideo Instance { get; } = new YoutubeVideo ();

	// Takes a bare id, a watch link (…watch?v=ID) or a short link (…/ID).
	public string RequestVideo (string idOrUrl, int quality)
	{
		string id = idOrUrl;
		int v = id.IndexOf ("v=");
		if (v >= 0) {
			id = id.Substring (v + 2).Split ('&') [0];
		} else if (id.Contains ("/")) {
			id = id.Substring (id.LastIndexOf ('/') + 1).Split ('?') [0];
		}
		return BaseAddress + id + "/" + quality + ".mp4";
	}
}
