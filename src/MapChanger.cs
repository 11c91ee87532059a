/*
 * Shows a Spanish or English map sprite on this object's Image, depending on AppManager's current
 * language. SetMap runs each time the object is enabled and on every ON_CHANGE_LANGUAGE
 * notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapChanger : MonoBehaviour 
{
	[SerializeField]
	private Sprite mapSpanish;
	[SerializeField]
	private Sprite mapEnglish;

	private Notifier notifier;

	private void Start ()
	{
		notifier = new Notifier ();
		notifier.Subscribe (AppManager.ON_CHANGE_LANGUAGE, HandleMap);
	}
		
	private void OnDestroy ()
	{
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}

	private void OnEnable ()
	{
		SetMap ();
	}

	private void SetMap ()
	{
		switch (Singleton<AppManager>.Instance.ActualLanguage) {
		case AppManager.Language.Spanish: 
			this.gameObject.GetComponent<Image> ().sprite = mapSpanish; 
			break;
		// Any language other than Spanish falls back to the English map.
		default: 
			this.gameObject.GetComponent<Image> ().sprite = mapEnglish; 
			break;
		}
	}
		
	private void HandleMap (params object[] args)
	{
		SetMap ();
	}
}
