using UnityEngine;
using UnityEngine.UI;

public class ErrorHelper : MonoBehaviour {

	public Text messsage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetText(string text)
	{
		// Shows an error message in the assigned Text.
		messsage.text = text;
	}

}
