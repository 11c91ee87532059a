/*
 * Serializable holder for an access token, its secret, a user id and a screen name.
 */
using System;

[Serializable]
public class AccessTokenResponse
{
	public AccessTokenResponse()
	{
		
	}
	
	public string Token { get; set; }
	public string TokenSecret { get; set; }
	public string UserId { get; set; }
	public string ScreenName { get; set; }
}
