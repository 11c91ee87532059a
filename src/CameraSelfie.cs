using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.IO;


/// <summary>
/// This class is for camera capture for selfies
/// </summary>
public class CameraSelfie : MonoBehaviour
{

	#region PrivateVars

	/// <summary>
	/// The image saved animator.
	/// </summary>
	[SerializeField]
	private Animator	imageSaved;

	/// <summary>
	/// The material.
	/// </summary>
	[SerializeField]
	private Material material;

	/// <summary>
	/// The panel animator.
	/// </summary>
	[SerializeField]
	private Animator panelAnimator;

	/// <summary>
	/// The comment field face.
	/// </summary>
	[SerializeField]
	private InputField commentFieldFace;

	/// <summary>
	/// The comment field twitter.
	/// </summary>
	[SerializeField]
	private InputField commentFieldTwitter;

	/// <summary>
	/// The FB comment animator.
	/// </summary>
	[SerializeField]
	private SlideController facebookCommentAnimator;

	/// <summary>
	/// The twitter comment animator.
	/// </summary>
	[SerializeField]
	private SlideController twitterCommentAnimator;

	/// <summary>
	/// The image post to facebook
	/// </summary>
	[SerializeField]
	private Image facebookImage;

	/// <summary>
	/// The image post to twitter.
	/// </summary>
	[SerializeField]
	private Image twitterImage;
	
	/// <summary>
	/// The point1.
	/// </summary>
	[SerializeField]
	private RectTransform	point1;

	/// <summary>
	/// The point2.
	/// </summary>
	[SerializeField]
	private RectTransform	point2;

	/// <summary>
	/// The in face comment.
	/// </summary>
	private bool			inFaceComment;

	/// <summary>
	/// The in twitter comment.
	/// </summary>
	private bool			inTwitterComment;

	/// <summary>
	/// The web cam texture.
	/// </summary>
	private WebCamTexture	webCamTexture;

	/// <summary>
	/// The actual camera.
	/// </summary>
	private int				actualCamera		= 0;

	/// <summary>
	/// The screenshot.
	/// </summary>
	private byte[]			screenshot;

	/// <summary>
	/// The cam.
	/// </summary>
	private Camera			cam;

	/// <summary>
	/// The last heigth.
	/// </summary>
	private float			lastHeigth;

	#endregion

	#region MonoBehaviourMethods

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
    {
		// Camera.main is cached once here, so screen-space conversions in the capture keep using
		// the camera that was main at Awake.
		cam						= Camera.main;
		inFaceComment             = false;
		inTwitterComment          = false;
		actualCamera              = 0;
        // Throws if the device reports no cameras; index 0 is the default device and ChangeCamera
        // toggles between 0 and 1.
        string camName            = WebCamTexture.devices[actualCamera].name;
        webCamTexture             = new WebCamTexture(camName);
        // Devices often report a placeholder height before the first frame, so Update compares
        // against this value to notice when real dimensions arrive.
        lastHeigth                = webCamTexture.height;
    }

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
    {
           
    }

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		// Stop releases the device; OnDisable only pauses, so re-enabling resumes the same texture
		// without reopening the camera.
		webCamTexture.Stop();      
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
    {
        webCamTexture.Pause();      
    }

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{   
		// The material must point at the current texture each time, because ChangeCamera replaces
		// webCamTexture with a new instance.
		webCamTexture.Play();      
        material.mainTexture        = webCamTexture;       
	}

	#endregion

	#region UpdateMethods

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
    {
        // Rescales only when the reported height changes, e.g. once the first real frame replaces
        // the placeholder size.
        if (lastHeigth != webCamTexture.height)
        {
            CheckRatio();
        }
    }

	/// <summary>
	/// Checks the ratio.
	/// </summary>
	private void CheckRatio()
	{
        float height  = webCamTexture.height;
        float width   = webCamTexture.width;
        // Keeps the quad's aspect equal to the feed's: a 640x480 feed gives 0.75, so Y scale
        // becomes 0.75 times X scale.
        float scaler  = height / width;      
		// Y is derived from X, so X is the only axis that sets the on-screen size.
		this.transform.localScale     = new Vector3(this.transform.localScale.x, this.transform.localScale.x * scaler, this.transform.localScale.z);
		lastHeigth                    = webCamTexture.height;
	}

	/// <summary>
	/// Takes the photo.
	/// </summary>
	public void TakePhoto()
	{
		StartCoroutine(TakeScreenshot());
	}

	#endregion

	#region PublicMethods

	/// <summary>
	/// Takes the screenshot.
	/// </summary>
	private IEnumerator TakeScreenshot() 
    {
		float h										= Screen.height;
		float w										= Screen.width;
		float start									= cam.WorldToScreenPoint(new Vector3(point1.position.x, point1.position.y,0)).y;
		float scalerScreen							= h / w;

		Debug.Log("Unity_rectHeigth" + " Scaler " + scalerScreen + " h" + h + "  w" + w);
		
		// ReadPixels reads the back buffer, which is only complete after rendering at the end of
		// the frame.
		yield return new WaitForEndOfFrame(); 
		// Freezes the preview so the shown frame matches the captured one until ClosePanel resumes
		// it.
		webCamTexture.Pause();
		string myFilename							= "WelnoNiaApp" + System.DateTime.Now.ToString("_yyyy-MM-dd-HH-mm-ss") + string.Empty + DateTime.Now.Second + ".png";
		string myDefaultLocation					= Application.persistentDataPath + "/" + myFilename;
		string myFolderLocation						= "/storage/emulated/0/DCIM/Camera/";
		string myFolderLocationExtra				= "/storage/emulated/0/DCIM/Gallery/";
		string myScreenshotLocation					= myFolderLocation + myFilename;
		
		// Falls back to the Gallery folder, created when missing, whenever the Camera folder is
		// missing.
		if (!Directory.Exists(myFolderLocation))
		{
			Directory.CreateDirectory (myFolderLocationExtra);
			myScreenshotLocation					= myFolderLocationExtra + myFilename;
		}
		
		float panelHeigth							= panelAnimator.gameObject.transform.GetComponent<RectTransform>().sizeDelta.y - 10;
		panelHeigth									*= scalerScreen;
		int width									= Screen.width;
		// Capture height is the screen-space distance between point1 and point2, so point2 must
		// lie above point1 or the height is zero or negative.
		int height									= GetImageHeigth ();
		Texture2D tex								= new Texture2D(width, height, TextureFormat.RGB24, false);
		// The read rectangle starts at point1's screen Y and spans the full screen width.
		tex.ReadPixels(new Rect(0, start ,width,height),0,0);
		Debug.Log("Unity_rectHeigth " + panelHeigth + "  ScalerHeight " + scalerScreen + " Width" + Screen.width + " Heigth" + Screen.height);
		tex.Apply();   
		facebookImage.sprite						= Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		twitterImage.sprite							= Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		screenshot									= tex.EncodeToPNG();		
		// The file is written to app storage first and then moved into the public folder below.
		System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + myFilename, screenshot);
		yield return new WaitForSeconds(0.5f);		
		// Move throws if the target already exists; the name carries seconds twice, so two
		// captures in the same second collide.
		System.IO.File.Move(myDefaultLocation, myScreenshotLocation);
		
		AndroidJavaClass classPlayer				= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject objActivity				= classPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass classUri					= new AndroidJavaClass("android.net.Uri");
		// Broadcasting a media-scan intent lets the gallery list the new file without waiting for
		// a rescan.
		AndroidJavaObject objIntent					= new AndroidJavaObject("android.content.Intent", new object[2] {"android.intent.action.MEDIA_SCANNER_SCAN_FILE", classUri.CallStatic<AndroidJavaObject>("parse", "file://" + myScreenshotLocation)});
		objActivity.Call ("sendBroadcast", objIntent);
		
		yield return new WaitForSeconds(0.5f);
		
		// The save confirmation is shown only after the file has been moved and announced.
		panelAnimator.SetTrigger("Out");
		imageSaved.SetTrigger("In");
		StartCoroutine(ImageSavedOut());
	}

	/// <summary>
	/// Gets the height of the image.
	/// </summary>
	private int GetImageHeigth()
	{
		float start									= cam.WorldToScreenPoint(new Vector3(point1.position.x, point1.position.y,0)).y;
		float end									= cam.WorldToScreenPoint(new Vector3(point2.position.x, point2.position.y,0)).y;
		return (int)(end - start);
	}

	/// <summary>
	/// Shares the facebook.
	/// </summary>
	public void ShareFacebook()
	{        
        // screenshot is null until a photo has been taken, so sharing before capture passes null.
        Singleton<FacebookLogin>.Instance.LoginFace (screenshot, commentFieldFace.text);
		commentFieldFace.text						= string.Empty;
	}
    

	public void ShareTwiter()
	{
        // Twitter sharing also goes through FacebookLogin, via StartLogin rather than LoginFace.
        Singleton<FacebookLogin>.Instance.StartLogin (screenshot, commentFieldTwitter.text);
		commentFieldTwitter.text					= string.Empty;
	}

	/// <summary>
	/// Closes the panel.
	/// </summary>
	public void ClosePanel()
	{
		webCamTexture.Play();	
		panelAnimator.SetTrigger("In");
	}

	/// <summary>
	/// Changes the camera.
	/// </summary>
	public void ChangeCamera()
    {
		// With one camera this always lands in the else branch and reopens camera 0, still
		// rotating the quad.
		if (actualCamera == 0 && WebCamTexture.devices.Length > 1) 
		{
			actualCamera							= 1;
			// Both branches rotate 180 degrees, so each switch flips the preview; two switches
			// restore the original orientation.
			transform.Rotate(0, 0, 180f);
		}
		else
		{
			actualCamera							= 0;
			transform.Rotate(0, 0, 180f);
		}
		webCamTexture.Stop();
		// The renderer is hidden while the texture is swapped so the stopped texture is not drawn.
		GetComponent<MeshRenderer>().enabled		= false;
		string camName							    = WebCamTexture.devices[actualCamera].name;
		// Unlike Awake, the replacement texture requests 960x960 at 30 fps.
		webCamTexture							    = new WebCamTexture(camName,960,960,30);
		webCamTexture.Play();
		GetComponent<MeshRenderer>().enabled		= true;
		material.mainTexture						= webCamTexture;
    }

	#region BoolManager

	/// <summary>
	/// Faces the comment.
	/// </summary>
	public void FaceComment(int i)
	{
		// 0 opens the Facebook comment panel; any other value closes it. Only one comment panel is
		// open at a time.
		if (i == 0)
		{			
			facebookCommentAnimator.RightToLeftIn();
			inFaceComment							= true;
			if (inTwitterComment)
			{				
				twitterCommentAnimator.RightToLeftOut();
				inTwitterComment					= false;
				commentFieldTwitter.text			= string.Empty;
			}
		}
		else
		{			
			facebookCommentAnimator.RightToLeftOut();
			inFaceComment							= false;
			commentFieldFace.text					= string.Empty;
		}
	}

	/// <summary>
	/// Twitters the comment.
	/// </summary>
	public void TwitterComment(int i)
	{
		// Mirrors FaceComment: opening this panel closes the Facebook one and clears its text.
		if (i == 0)
		{			
			twitterCommentAnimator.RightToLeftIn();
			inTwitterComment						= true;
			if (inFaceComment)
			{				
				facebookCommentAnimator.RightToLeftOut();
				inFaceComment						= false;
				commentFieldFace.text				= string.Empty;
			}
		}
		else
		{			
			twitterCommentAnimator.RightToLeftOut();
			inTwitterComment						= false;
			commentFieldTwitter.text				= string.Empty;
		}
	}

	/// <summary>
	/// Outs the screenshot stored.
	/// </summary>
	private IEnumerator ImageSavedOut()
	{
		yield return new WaitForSeconds(1f);
		imageSaved.SetTrigger("Out");
	}

	#endregion
	

	#endregion
}
