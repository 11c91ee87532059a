// Stand-in for Facebook's sign-in and photo upload. Nothing is sent: sign-in answers a token for a
// local test account, and an upload with that token writes what would be published, the text and
// the photo as a .png, into a folder under Application.persistentDataPath. No real keys or addresses.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FacebookService
{
	private static readonly HashSet<string> tokens = new HashSet<string> ();

	public static string Login ()
	{
		string token = Guid.NewGuid ().ToString ("N");
		tokens.Add (token);
		return token;
	}

	// Fails with an unknown token or no photo.
	public static bool UploadPhoto (string token, byte[] photo, string message)
	{
		if (token == null || !tokens.Contains (token) || photo == null) {
			return false;
		}
		Publish ("facebook", message, photo);
		return true;
	}

	internal static void Publish (string service, string text, byte[] photo)
	{
		string folder = Path.Combine (Application.persistentDataPath, service);
		string post = Path.Combine (folder, DateTime.Now.ToString ("yyyyMMdd-HHmmss-") + Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (folder);
		File.WriteAllText (post + ".txt", text);
		if (photo != null) {
			File.WriteAllBytes (post + ".png", photo);
		}
	}
}
