using UnityEngine;

public class OpenUrlScript : MonoBehaviour {

	[SerializeField]
	private string url;

	public void OpenURL ()
	{
		Debug.Log ("Enter to Link: " + url);
		Application.OpenURL ("http://" + url);
	}
}
