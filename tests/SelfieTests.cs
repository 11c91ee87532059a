/*
 * Drives CameraSelfie through a simulated Android device: the live webcam preview, taking a photo
 * strip, the Facebook and Twitter comment panels and sharing, and separately ShareLinkTweeter. The
 * constructor builds the shared scene. It wires animators, input fields, images, a MessageStatus
 * message and two SlideController comment panels into the selfie, then runs one frame so start-up
 * code has run before any test. Photo takes a picture and reads the saved path back from the last
 * Android call. Posts and MessageText read what a share left on disk and on screen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelfieTests : WorldTest
{
	/// <summary>
	/// Photos go to the first folder when it exists and otherwise to the second.
	/// </summary>
	private const string Camera = "/storage/emulated/0/DCIM/Camera/", Gallery = "/storage/emulated/0/DCIM/Gallery/";

	private readonly Material material = new Material();
	private readonly Animator imageSaved, panel;
	private readonly InputField faceComment, twitterComment;
	private readonly Image faceImage, twitterImage;
	private readonly GameObject message;
	private readonly CameraSelfie selfie;

	// Field initializers would run before the world is emptied, so the scene is built here.
	public SelfieTests()
	{
		imageSaved = Make("ImageSaved").AddComponent<Animator>();
		panel = Make("Panel").AddComponent<Animator>();
		faceComment = Make("FaceComment").AddComponent<InputField>();
		twitterComment = Make("TwitterComment").AddComponent<InputField>();
		faceImage = Make("FaceImage").AddComponent<Image>();
		twitterImage = Make("TwitterImage").AddComponent<Image>();
		message = Make("Message");
		panel.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 400);
		Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		Make("MessageText", message.transform).AddComponent<Text>();
		Script<MessageStatus>(Make("MessageStatus"), "message", message);
		GameObject quad = Make("Quad");
		quad.AddComponent<MeshRenderer>();
		quad.transform.localScale = new Vector3(2, 2, 1);
		selfie = Script<CameraSelfie>(quad, "imageSaved", imageSaved, "material", material, "panelAnimator", panel,
			"commentFieldFace", faceComment, "commentFieldTwitter", twitterComment, "facebookCommentAnimator", CommentPanel("Facebook"),
			"twitterCommentAnimator", CommentPanel("Twitter"), "facebookImage", faceImage, "twitterImage", twitterImage,
			"point1", Point(0, -100), "point2", Point(0, 200));
		World.Frame(0.02f);
	}

	private static SlideController CommentPanel(string name)
	{
		// Each comment view is 1080 by 300. The save test expects the saved strip's sprite to have
		// the same size.
		GameObject view = Make(name + "Comment", Make(name + "Panel").transform);
		view.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 300);
		return Script<SlideController>(view, "subView", true);
	}

	private string Photo()
	{
		selfie.TakePhoto();
		World.Run(1.2f);
		string call = World.AndroidCalls.Last();
		return call.Substring(call.IndexOf("file://") + 7).TrimEnd(')');
	}

	/// <summary>
	/// Files are sorted by last write time, so Last() is the newest post of that kind.
	/// </summary>
	private static string[] Posts(string service, string ending) => Directory.GetFiles(Path.Combine(Application.persistentDataPath, service), "*" + ending).OrderBy(File.GetLastWriteTimeUtc).ToArray();

	/// <summary>
	/// Reads the Text on the message object's first child, which the constructor created.
	/// </summary>
	private string MessageText => message.transform.GetChild(0).GetComponent<Text>().text;

	[Fact]
	public void PreviewFollowsTheFeedAndSwitchesCamera()
	{
		// The preview starts on the first device, with the quad's y scale changed from 2 to 1.5.
		WebCamTexture feed = (WebCamTexture)material.mainTexture;
		Assert.True(feed.isPlaying);
		Assert.Equal("Camera 0", feed.deviceName);
		Assert.Equal(1.5f, selfie.transform.localScale.y);

		// Switching to the second device turns the quad 180 degrees and restores y scale 2.
		// Switching back returns the rotation to 0.
		selfie.ChangeCamera();
		World.Frame(0.02f);
		Assert.Equal("Camera 1", ((WebCamTexture)material.mainTexture).deviceName);
		Assert.Equal(180, selfie.transform.eulerAngles.z);
		Assert.Equal(2, selfie.transform.localScale.y);
		selfie.ChangeCamera();
		Assert.Equal("Camera 0", ((WebCamTexture)material.mainTexture).deviceName);
		Assert.Equal(0, selfie.transform.eulerAngles.z);
	}

	[Fact]
	public void TakePhotoSavesTheStripIntoTheCameraFolderOrElseTheGallery()
	{
		Directory.CreateDirectory(Gallery);
		string path = Photo();

		// The gallery folder was just created, so one of the two destinations exists and the check
		// holds either way.
		Assert.Equal(Directory.Exists(Camera) ? Camera : Gallery, Path.GetDirectoryName(path) + "/");
		// Checks the saved file's first four bytes, and that no copy was left under
		// persistentDataPath.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, Path.GetFileName(path))));
		Assert.Contains("currentActivity.sendBroadcast(android.content.Intent(android.intent.action.MEDIA_SCANNER_SCAN_FILE", World.AndroidCalls.Last());
		// Both share images get one texture, sized like the comment view.
		Assert.Equal((1080, 300), (faceImage.sprite.texture.width, faceImage.sprite.texture.height));
		Assert.Same(faceImage.sprite.texture, twitterImage.sprite.texture);
		// Taking the photo stops the feed and slides the main panel out.
		Assert.False(((WebCamTexture)material.mainTexture).isPlaying);
		Assert.Equal(new[] { "Out" }, panel.triggers);
		Assert.Equal(new[] { "In" }, imageSaved.triggers);
		// The saved notice is still in at 1.9 s after TakePhoto (1.2 + 0.7) and has slid out by
		// 2.2 s.
		World.Run(0.7f);
		Assert.Equal(new[] { "In" }, imageSaved.triggers);
		World.Run(0.3f);
		Assert.Equal(new[] { "In", "Out" }, imageSaved.triggers);
		File.Delete(path);
	}

	[Fact]
	public void CommentPanelsOpenOneAtATimeAndSharePostsThePhoto()
	{
		File.Delete(Photo());
		selfie.FaceComment(0);
		faceComment.text = "hola";
		// Opening the Twitter panel clears the Facebook text. After 1.5 s the Facebook panel is
		// inactive and only the Twitter panel shows.
		selfie.TwitterComment(0);
		Assert.Equal(string.Empty, faceComment.text);
		World.Run(1.5f);
		Assert.False(CommentPanelOf("facebookCommentAnimator").gameObject.activeSelf);
		Assert.True(CommentPanelOf("twitterCommentAnimator").gameObject.activeSelf);
		selfie.FaceComment(0);
		faceComment.text = "Mi selfie";

		// A share clears the comment and shows the success text. It also writes a .txt holding the
		// comment next to a .png with the same base name. The message hides again within 1.6 s.
		selfie.ShareFacebook();

		Assert.Equal(string.Empty, faceComment.text);
		Assert.Equal("¡Publicado!", MessageText);
		Assert.True(message.activeSelf);
		Assert.Equal("Mi selfie", File.ReadAllText(Posts("facebook", ".txt").Last()));
		Assert.Equal(Path.ChangeExtension(Posts("facebook", ".txt").Last(), ".png"), Posts("facebook", ".png").Last());
		World.Run(1.6f);
		Assert.False(message.activeSelf);

		twitterComment.text = "Mi tuit";
		// The Twitter share writes the same text-and-image pair under its own folder.
		selfie.ShareTwiter();
		Assert.Equal("Mi tuit", File.ReadAllText(Posts("twitter", ".txt").Last()));
		Assert.True(File.Exists(Path.ChangeExtension(Posts("twitter", ".txt").Last(), ".png")));
		Assert.Equal("¡Publicado!", MessageText);
	}

	/// <summary>
	/// Reads one of the selfie's comment panel fields by name.
	/// </summary>
	private SlideController CommentPanelOf(string field) => World.Get<SlideController>(selfie, field);

	[Fact]
	public void ShareBeforeAnyPhotoFails()
	{
		faceComment.text = "sin foto";
		// No photo has been taken in this test, so the share fails and the failure text is shown.
		selfie.ShareFacebook();
		Assert.Equal("No se pudo publicar", MessageText);
		Assert.True(message.activeSelf);
	}

	[Fact]
	public void ShareLinkTweetsTheCommentWithTheLink()
	{
		Animator panelPublic = Make("Public").AddComponent<Animator>(), panelAnswer = Make("Answer").AddComponent<Animator>();
		InputField comment = Make("Comment").AddComponent<InputField>();
		Text answer = Make("AnswerText").AddComponent<Text>();
		ShareLinkTweeter tweeter = Script<ShareLinkTweeter>(Make("ShareLink"), "comment", comment, "answerText", answer,
			"panelPublic", panelPublic, "panelAnswer", panelAnswer, "urlText", Make("Url").AddComponent<Text>());
		World.Frame(0.02f);

		// EnterPanel comes before ShareLink. The link is appended to the comment after one space,
		// the public panel gets In then Out, and the answer panel slides out within 1.1 s.
		tweeter.EnterPanel();
		comment.text = "Visiten el museo";
		tweeter.ShareLink();

		Assert.Equal("Visiten el museo http://bit.ly/AndroidRenrivex", File.ReadAllText(Posts("twitter", ".txt").Last()));
		Assert.Equal("¡Publicado!", answer.text);
		Assert.Equal(string.Empty, comment.text);
		Assert.Equal(new[] { "In", "Out" }, panelPublic.triggers);
		World.Run(1.1f);
		Assert.Equal(new[] { "In", "Out" }, panelAnswer.triggers);
		comment.text = "otro";
		// CloseButton also clears the comment.
		tweeter.CloseButton();
		Assert.Equal(string.Empty, comment.text);
	}
}
