/*
 * Caches the RectTransform's anchored y when Start runs, for comparison in OnEnebale.
 */
using UnityEngine;

public class PanelController : MonoBehaviour {

	private float y;
	
	private void Start ()
	{
		y = gameObject.GetComponent <RectTransform>().anchoredPosition.y;
	}

	private void OnEnebale ()
	{
		RectTransform r = gameObject.GetComponent <RectTransform>();
		if (r.anchoredPosition.y != y) {
		
		}
	}
}
