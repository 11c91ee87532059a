/*
 * Sets this object's Image to one of three fixed opaque colours by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeControl : MonoBehaviour {

	private Image imageFade;

	// Use this for initialization
	void Start () {
		imageFade = gameObject.GetComponent<Image> ();
	}

	public void SetColor(int c)
	{
		if (c == 0) 
		{
			imageFade.color = new Color (0.0784f, 0.2078f, 0.63921f,1);
		} 
		else if(c == 1)
		{
			imageFade.color = new Color (0.6549f, 0.16078f, 0.21569f,1);
		}
		else if (c == 2) 
		{
			imageFade.color = new Color (0.8549f, 0.70588f, 0.01176f,1);
		} 
		else
		{
			// Any index other than 0, 1 or 2 gives opaque black, e.g. -1 or 3.
			imageFade.color = new Color (0, 0, 0,1);
		}

	}
}
