// Stand-in for Twitter's sign-in (a request token, then an access token) and status update. Nothing
// is sent: an update with the local test account's token writes what would be published, the text and
// the photo as a .png, into a folder under Application.persistentDataPath. No real keys or addresses.
using System;
using System.Collections.Generic;

public static class TwitterService
{
	private static readonly HashSet<string> requestTokens = new HashSet<string> ();
	private static readonly HashSet<string> accessTokens = new HashSet<string> ();

	public static TwitterPost.RequestTokenResponse GetRequestToken ()
	{
		TwitterPost.RequestTokenResponse request = new TwitterPost.RequestTokenResponse { Token = Guid.NewGuid ().ToString ("N"), TokenSecret = Guid.NewGuid ().ToString ("N") };
		requestTokens.Add (request.Token);
		return request;
	}

	// A request token is exchanged once; an unknown one gets no access token.
	public static AccessTokenResponse GetAccessToken (TwitterPost.RequestTokenResponse request)
	{
		if (request == null || !requestTokens.Remove (request.Token)) {
			return null;
		}
		AccessTokenResponse access = new AccessTokenResponse { Token = Guid.NewGuid ().ToString ("N"), TokenSecret = Guid.NewGuid ().ToString ("N"), UserId = "1", ScreenName = "local_test_account" };
		accessTokens.Add (access.Token);
		return access;
	}

	// Fails with an unknown token or empty text; the photo may be null.
	public static bool UpdateStatus (AccessTokenResponse access, string status, byte[] photo)
	{
		if (access == null || !accessTokens.Contains (access.Token) || string.IsNullOrEmpty (status)) {
			return false;
		}
		FacebookService.Publish ("twitter", status, photo);
		return true;
	}
}
