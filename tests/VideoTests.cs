/*
 * Covers the MovieControlsUI controls over a MediaPlayerCtrl, the status-bar and black-texture
 * helpers, and the Search component's Data API calls and intro start-up. The constructor wires the
 * controls to the player, sprites, timeline points and loading image. The player stays inactive
 * until the controls exist. The search tests point the API host at a local VideoDataServer through
 * World.Redirects. They then step frames with FrameUntil until the asynchronous replies have
 * arrived.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoTests : WorldTest
{
	private readonly Sprite play = Blank(), pause = Blank();
	private readonly Image playImage, loading, timelineBar;
	private readonly Button thumbnail, playButton;
	private readonly GameObject bottomMenu;
	private readonly MovieControlsUI controls;
	private readonly MediaPlayerCtrl player;

	// The player is made after the controls, so the controls see each state for one frame.
	public VideoTests()
	{
		playImage = Make("PlayImage").AddComponent<Image>();
		loading = Make("Loading").AddComponent<Image>();
		timelineBar = Make("TimelineBar").AddComponent<Image>();
		thumbnail = Make("Thumbnail").AddComponent<Button>();
		playButton = Make("PlayButton").AddComponent<Button>();
		bottomMenu = Make("BottomMenu");
		GameObject playerObject = Make("Player");
		playerObject.SetActive(false);
		player = playerObject.AddComponent<MediaPlayerCtrl>();
		controls = Script<MovieControlsUI>(Make("Video"), "SourceMedia", player, "PlayButtonSprite", play, "PauseButtonSprite", pause,
			"VideoPlayImage", playImage, "ThumbnailPlayButton", thumbnail, "VideoPlayButton", playButton, "BottomVideoMenuUI", bottomMenu,
			"TimelineCurrentBar", timelineBar, "TimelineMarker", Point(100, 0), "TimelineStart", Point(100, 500), "TimelineEnd", Point(100, 100),
			"mainCanvas", Make("Canvas").AddComponent<Canvas>(), "loading", loading);
		playerObject.SetActive(true);
		World.Frame(0.02f);
	}

	[Fact]
	public void SetIdLoadsAndPlaysAndATapOnTheTimelineSeeks()
	{
		YoutubeEasyMovieTexture youtube = controls.gameObject.AddComponent<YoutubeEasyMovieTexture>();
		// The id from the watch link becomes a 360 address under the YoutubeVideo base, and
		// loading switches to full screen.
		youtube.SetID("https://www.youtube.com/watch?v=m4DvO4qB0D8");
		Assert.Equal(YoutubeVideo.BaseAddress + "m4DvO4qB0D8/360.mp4", player.Address);
		Assert.True(Screen.fullScreen);
		// The loading image turns 5 degrees each frame while loading.
		float turned = loading.transform.eulerAngles.z;
		World.Frame(0.02f);
		Assert.True(loading.gameObject.activeSelf);
		Assert.Equal(turned + 5, loading.transform.eulerAngles.z);
		World.Frame(0.02f);
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.GetCurrentState());
		Assert.Same(pause, playImage.sprite);
		World.Run(2.4f);
		Assert.False(loading.gameObject.activeSelf);
		// The fill tracks position over a 120000 ms clip: 2400 / 120000 = 0.02 after 2.4 s.
		Assert.Equal(2400f / 120000, timelineBar.fillAmount, 3);

		// The timeline runs at x 100 from y 500 down to y 100. A press at y 400 is (500 - 400) /
		// 400 = 0.25 of the way, a seek to 30000 ms. The range allows for a frame of playback.
		Input.mousePosition = new Vector3(100, 400, 0);
		Input.mouseButtonDown = true;
		World.Frame(0.02f);

		Assert.InRange(player.GetSeekPosition(), 30000, 30040);
		Assert.Equal(0.25f, timelineBar.fillAmount, 3);
		World.Run(1);
		// One second later the marker sits at 500 - 400 * 31000 / 120000, about 396.7.
		Assert.Equal(500 - 400 * 31000f / 120000, World.Get<RectTransform>(controls, "TimelineMarker").position.y, 0);
	}

	[Fact]
	public void PlayButtonTogglesAndThumbnailStartsPlaying()
	{
		// The thumbnail starts playback, hides itself and shows the bottom menu.
		controls.ThumbnailPlay();
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.GetCurrentState());
		Assert.False(thumbnail.gameObject.activeSelf);
		Assert.True(bottomMenu.activeSelf);

		controls.Play();
		// Each click toggles: pausing shows the play sprite and resuming shows the pause sprite.
		playButton.onClick.Invoke();
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, player.GetCurrentState());
		Assert.Same(play, playImage.sprite);
		playButton.onClick.Invoke();
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.GetCurrentState());
		Assert.Same(pause, playImage.sprite);

		HelpStatusBar statusBar = Script<HelpStatusBar>(Make("StatusBar"));
		// true turns full screen on and false turns it off.
		statusBar.exitStatuBar(true);
		Assert.True(Screen.fullScreen);
		statusBar.exitStatuBar(false);
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void SetVideoBlackBlacksTheVideoTextureOut()
	{
		HelpVideoBlack black = Script<HelpVideoBlack>(Make("Black"));
		World.Frame(0.02f);
		// The texture starts white, and SetVideoBlack turns every pixel black.
		Assert.All(player.GetVideoTexture().GetPixels(), c => Assert.Equal(Color.white, c));
		black.SetVideoBlack();
		Assert.All(player.GetVideoTexture().GetPixels(), c => Assert.Equal(Color.black, c));
	}

	// A search kept across the intro's scene load, asking the Data API stand-in.
	private static Search KeptSearch(VideoDataServer server)
	{
		// Every request under the API host goes to the local server instead.
		World.Redirects["https://www.googleapis.com"] = server.BaseAddress;
		GameObject kept = Make("Search");
		Object.DontDestroyOnLoad(kept);
		Search search = Script<Search>(kept, "searchString", "el museo", "maxresults", 3);
		World.Frame(0.02f);
		return search;
	}

	private static void FrameUntil(System.Func<bool> done)
	{
		// Stops when the condition holds or after 10 s of real time, not world time, and never
		// fails by itself. The asserts that follow report a timeout.
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.ElapsedMilliseconds < 10000)
			World.Frame(0.02f);
	}

	[Fact]
	public void SearchFillsVideosAndThumbnailsFromTheDataApi()
	{
		using VideoDataServer server = new VideoDataServer();
		Search search = KeptSearch(server);

		search.YoutubeV3Call("video");
		// Waits for three videos and all their thumbnails. The titles are sorted because the
		// replies can arrive in any order.
		FrameUntil(() => search.videos.Count == 3 && search.thumbs.All(t => t != null));

		Assert.Equal(new[] { "Intro del museo", "Recorrido por el museo de ciencias", "Taller de robots en el museo" }, search.videos.Select(v => v.title).OrderBy(t => t));
		vData tour = search.videos.Single(v => v.videoId == "a1B2c3D4e5F");
		Assert.Equal(("4M13S", "8800", "230", "18"), (tour.duration, tour.views, tour.likes, tour.comments));
		Assert.Equal("Un paseo por las salas de ciencia y tecnología", tour.description);
		Assert.Equal(server.BaseAddress + "/thumbs/a1B2c3D4e5F.png", tour.thumbnail);
		Assert.All(search.thumbs, t => Assert.Equal((120, 90), (t.width, t.height)));
		// An empty loading string marks a successful search.
		Assert.Equal(string.Empty, World.Get<string>(search, "loadintStr"));

		search.searchString = "dinosaurios marinos";
		search.YoutubeV3Call("video");
		// Waits until the loading text is no longer Loading..., then expects the no-result text
		// and no videos.
		FrameUntil(() => World.Get<string>(search, "loadintStr") != "Loading...");
		Assert.Equal("nothing found", World.Get<string>(search, "loadintStr"));
		Assert.Empty(search.videos);
	}

	[Fact]
	public void FailedDetailsLeaveTheirVideoOutAndAFailedSearchShowsAnError()
	{
		using VideoDataServer server = new VideoDataServer();
		// Only one video's details request goes to the failing path, so that video is left out and
		// two remain.
		World.Redirects["https://www.googleapis.com/youtube/v3/videos?key=YOUR_API_KEY&part=contentDetails,statistics&id=a1B2c3D4e5F"] = server.BaseAddress + "/gone";
		Search search = KeptSearch(server);

		search.YoutubeV3Call("video");
		FrameUntil(() => search.thumbs.Length == 2 && search.thumbs.All(t => t != null));
		Assert.Equal(new[] { "Intro del museo", "Taller de robots en el museo" }, search.videos.Select(v => v.title).OrderBy(t => t));
		Assert.Equal(string.Empty, World.Get<string>(search, "loadintStr"));

		// Redirecting the whole host makes the search itself fail, and the error text is shown.
		World.Redirects["https://www.googleapis.com"] = server.BaseAddress + "/gone";
		search.YoutubeV3Call("video");
		FrameUntil(() => World.Get<string>(search, "loadintStr") != "Loading...");
		Assert.Equal("ERROR>>>", World.Get<string>(search, "loadintStr"));
	}

	[Fact]
	public void SearchStartPlaysTheIntroThenLoadsSceneZeroInPortrait()
	{
		// This Search has no searchString and is not kept. It plays the intro, turns the screen to
		// portrait and loads scene 0.
		Search search = Script<Search>(Make("Search"), "maxresults", 3);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		World.Frame(0.02f);
		Assert.Equal(new[] { YoutubeVideo.Instance.RequestVideo("m4DvO4qB0D8", 360) }, World.Movies);
		World.Run(0.1f);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.Equal("0", World.LoadedScene);
		// Unity's overloaded == reports the destroyed component as null after the scene load.
		Assert.True(search == null);
	}
}
