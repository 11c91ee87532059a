using UnityEngine;

/// <summary>
/// Shares to Facebook and Twitter and sends the result, true or false, through a Notifier:
/// "OnSahreResult" for a photo, "OnSahreLinkTweeter" for a tweet without one.
/// </summary>
public class FacebookLogin : Singleton<FacebookLogin>
{
	private Notifier notifier;

	private void Awake ()
	{
		notifier = new Notifier ();
	}

	/// <summary>
	/// Signs in to Facebook and uploads the photo with the comment.
	/// </summary>
	public void LoginFace (byte[] image, string comment)
	{
		string token = FacebookService.Login ();
		notifier.Notify ("OnSahreResult", FacebookService.UploadPhoto (token, image, comment));
	}

	/// <summary>
	/// Signs in to Twitter and tweets the comment, with the photo or, when image is null, alone.
	/// </summary>
	public void StartLogin (byte[] image, string comment)
	{
		TwitterPost.RequestTokenResponse requestToken = TwitterService.GetRequestToken ();
		AccessTokenResponse accessToken = TwitterService.GetAccessToken (requestToken);
		bool sent = TwitterService.UpdateStatus (accessToken, comment, image);
		notifier.Notify (image == null ? "OnSahreLinkTweeter" : "OnSahreResult", sent);
	}
}
