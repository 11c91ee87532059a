/*
 * Toggles the app language between Spanish and English, then broadcasts ON_CHANGE_LANGUAGE through
 * a Notifier created in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLanguage : MonoBehaviour {

	private Notifier notifier;

	// Use this for initialization
	void Start () {

		notifier = new Notifier ();
	
	}


	
	public void Change()
	{
		// Any language other than Spanish switches to Spanish.
		if (Singleton<AppManager>.Instance.ActualLanguage == AppManager.Language.Spanish)		
			Singleton<AppManager>.Instance.SetLanguage (AppManager.Language.English);
		else
			Singleton<AppManager>.Instance.SetLanguage (AppManager.Language.Spanish);
		notifier.Notify(AppManager.ON_CHANGE_LANGUAGE);
	}

}
