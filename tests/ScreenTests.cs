/*
 * Exercises several UI scripts in the simulated world: drag panning on the map camera, audio mixer
 * fades, analytics events, the project detail view and a set of small screen helpers. Each test
 * builds its objects with Make and Script, advances time with World.Frame or World.Run, and then
 * reads the resulting component state. Map and Drag are shared setup. Map puts a MapController
 * with fixed limits on a new camera. Drag feeds one press frame and one move frame through the
 * mocked Input.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : WorldTest
{
	/// <summary>
	/// Runs two 0.02 s frames. The first registers the press at from and the second sees the
	/// pointer at to, so the controller gets a single delta of to minus from. The button flags stay
	/// set afterwards.
	/// </summary>
	private static void Drag(Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		Input.mouseButtonDown = Input.mouseButtonHeld = true;
		World.Frame(0.02f);
		Input.mousePosition = to;
		World.Frame(0.02f);
	}

	/// <summary>
	/// The limits span x -100..100, y -50..50 and zoom 10..20. At z 10, the low zoom end, a drag
	/// moves the camera by plain speed times the pixel delta.
	/// </summary>
	private static Camera Map(float speed)
	{
		GameObject camera = Make("Camera");
		Camera cam = camera.AddComponent<Camera>();
		Script<MapController>(camera, "LimitLeft", -100f, "LimitRight", 100f, "LimitTop", 50f, "LimitDown", -50f,
			"ZoomMinLimit", 10f, "ZoomMaxLimit", 20f, "CameraRef", cam, "Speed", speed);
		return cam;
	}

	[Fact]
	public void MapDragMovesTheCameraAgainstTheDragUntilASecondFinger()
	{
		Camera cam = Map(2);
		// The start position (0, 1, 10) is also where the camera returns when it is re-enabled at
		// the end.
		Assert.Equal(new Vector3(0, 1, 10), cam.transform.position);

		// The camera moves by minus speed times the delta. A (20, 10) pixel drag at speed 2 gives
		// (-40, -20), so from (0, 1) the camera lands at (-40, -19).
		Drag(new Vector3(500, 500, 0), new Vector3(520, 510, 0));
		Assert.Equal(new Vector3(-40, -19, 10), cam.transform.position);

		// The drag does not pan with two touches in Began, nor with one touch in Moved. Only with
		// no touches does the (10, 0) drag move x by -20, to -60.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began }, new Touch { phase = TouchPhase.Began } };
		Drag(new Vector3(500, 500, 0), new Vector3(510, 500, 0));
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
		Drag(new Vector3(500, 500, 0), new Vector3(510, 500, 0));
		Assert.Equal(new Vector3(-40, -19, 10), cam.transform.position);
		Input.touches = new Touch[0];
		Drag(new Vector3(500, 500, 0), new Vector3(510, 500, 0));
		Assert.Equal(new Vector3(-60, -19, 10), cam.transform.position);

		cam.gameObject.SetActive(false);
		cam.gameObject.SetActive(true);
		Assert.Equal(new Vector3(0, 1, 10), cam.transform.position);
	}

	[Fact]
	public void MapDragIsClampedAndScaledByTheZoom()
	{
		Camera cam = Map(1);
		// A (-1000, -1000) drag would push the camera to +1000, so it stops at the right and top
		// limits. The opposite large drag stops at the left and bottom limits.
		Drag(new Vector3(500, 500, 0), new Vector3(-500, -500, 0));
		Assert.Equal(new Vector3(100, 50, 10), cam.transform.position);
		Drag(new Vector3(0, 0, 0), new Vector3(5000, 5000, 0));
		Assert.Equal(new Vector3(-100, -50, 10), cam.transform.position);

		// These zoomed drags fit a factor that falls linearly from 1 at z 10 to 0.1 at z 20. So
		// 100 pixels give -10 at z 20 and -55 at z 15, and -200 y pixels give +20 at z 20.
		cam.transform.position = new Vector3(0, 0, 20);
		Drag(new Vector3(500, 500, 0), new Vector3(600, 300, 0));
		Assert.Equal(-10, cam.transform.position.x, 3);
		Assert.Equal(20, cam.transform.position.y, 3);
		cam.transform.position = new Vector3(0, 0, 15);
		Drag(new Vector3(500, 500, 0), new Vector3(600, 500, 0));
		Assert.Equal(-55, cam.transform.position.x, 3);
	}

	[Fact]
	public void AudioFadesOutAndIn()
	{
		AudioMixer mixer = new AudioMixer();
		MixAudioManager audio = Script<MixAudioManager>(Make("Audio"), "audioMixer", mixer, "fadeOutTime", 1f, "fadeInTime", 2f);
		World.Frame(0.02f);
		float volume;

		// The readings fit a fall from 0 to -80 over the 1 s fade-out: about -40 at half way, then
		// held at -80 after 1.1 s.
		audio.InitFadeOut();
		World.Run(0.5f);
		Assert.True(mixer.GetFloat("volume", out volume));
		Assert.InRange(volume, -42, -38);
		World.Run(0.6f);
		mixer.GetFloat("volume", out volume);
		Assert.Equal(-80, volume);

		// The first 0.02 s frame of the 2 s fade-in reads -19.8. That is a rise of 0.2 from -20,
		// or 20 units over 2 s. After 2.1 s more the volume rests at 0.
		audio.InitFadeIn();
		World.Frame(0.02f);
		mixer.GetFloat("volume", out volume);
		Assert.Equal(-19.8f, volume, 3);
		World.Run(2.1f);
		mixer.GetFloat("volume", out volume);
		Assert.Equal(0, volume);
	}

	[Fact]
	public void AnalyticsHelpersSendTheirEventsWithTheName()
	{
		InteractivesHelperAnalytic interactive = Script<InteractivesHelperAnalytic>(Make("Interactive"));
		interactive.SendAnalytic("Trivia");
		interactive.SendPlayAnalytic("Trivia");
		interactive.SendExitInteractive("Trivia");
		Script<MoreInfoAnalytic>(Make("MoreInfo")).SendAnalytic("Mapa");

		// Events are checked in send order, each as its event name joined to the name passed to
		// the helper.
		Assert.Equal(new[] { "EnterInteractive:Trivia", "PlayInteractive:Trivia", "StopInteractive:Trivia", "ClickMoreInfo:Mapa" },
			World.AnalyticsEvents.Select(e => e.name + ":" + e.data["name"]));
	}

	[Fact]
	public void DetailViewShowsTheSentSpriteAndDescription()
	{
		Image image = Make("Image").AddComponent<Image>();
		Text description = Make("Description").AddComponent<Text>();
		Script<DetailProjectViewScript>(Make("Detail"), "imageProject", image, "description", description);
		Sprite sprite = Blank();

		new Notifier().Notify("DetailInfo", sprite, "Un proyecto");
		// The second notification carries a null sprite and leaves both the sprite and the text
		// from the first one in place.
		new Notifier().Notify("DetailInfo", null, "Otro");

		Assert.Same(sprite, image.sprite);
		Assert.Equal("Un proyecto", description.text);
	}

	[Fact]
	public void ScreenHelpers()
	{
		GameObject fadeObject = Make("Fade");
		Image fade = fadeObject.AddComponent<Image>();
		FadeControl fadeControl = Script<FadeControl>(fadeObject);
		World.Frame(0.02f);
		// Indices 0 to 2 each give their own colour, and 7, beyond them, gives black.
		Color[] colors = new[] { 0, 1, 2, 7 }.Select(c => { fadeControl.SetColor(c); return fade.color; }).ToArray();
		Assert.Equal(new[] { new Color(0.0784f, 0.2078f, 0.63921f), new Color(0.6549f, 0.16078f, 0.21569f), new Color(0.8549f, 0.70588f, 0.01176f), Color.black }, colors);

		GameObject surface = Make("Surface");
		MeshFilter filter = surface.AddComponent<MeshFilter>();
		Mesh[] meshes = { new Mesh(), new Mesh(), new Mesh(), new Mesh() };
		MeshSwitcher switcher = Script<MeshSwitcher>(surface, "concave", meshes[0], "convex", meshes[1], "twirl", meshes[2], "regular", meshes[3]);
		// Index 9, outside 0 to 2, selects the regular mesh.
		Assert.Equal(meshes, new[] { 0, 1, 2, 9 }.Select(i => { switcher.ChangeSurface(i); return filter.mesh; }));

		RectTransform picture = Make("Picture").AddComponent<RectTransform>();
		picture.sizeDelta = new Vector2(1000, 300);
		picture.anchoredPosition = new Vector2(0, 200);
		picture.gameObject.AddComponent<AspectRatioFitter>().aspectRatio = 2;
		GameObject credits = Make("Credits");
		credits.AddComponent<RectTransform>().anchoredPosition = new Vector2(30, 0);
		Script<CreditsHeightController>(credits, "image", picture.gameObject.AddComponent<Image>());
		// After the first frame the credits y is still 0. The move to -300, with x 30 kept,
		// appears only on the second frame.
		World.Frame(0.04f);
		Assert.Equal(0, ((RectTransform)credits.transform).anchoredPosition.y);
		World.Frame(0.02f);
		Assert.Equal(new Vector2(30, -300), ((RectTransform)credits.transform).anchoredPosition);

		Text text = Make("Error").AddComponent<Text>();
		Script<ErrorHelper>(Make("ErrorHelper"), "messsage", text).SetText("Sin conexión");
		Assert.Equal("Sin conexión", text.text);

		ButtonhelpScript door = Script<ButtonhelpScript>(Make("Door"));
		door.Desactivate();
		ImageAnimatorHelp help = Script<ImageAnimatorHelp>(Make("Help"));
		help.Desactive();
		Assert.False(door.gameObject.activeSelf || help.gameObject.activeSelf);

		Script<OpenUrlScript>(Make("Link"), "url", "www.example.org").OpenURL();
		Assert.Equal(new[] { "http://www.example.org" }, World.OpenedUrls);
	}
}
