/*
 * Forwards a hide flag to AppManager's status bar setting.
 */
using UnityEngine;

public class HelpStatusBar : MonoBehaviour {


	public void exitStatuBar(bool hide)
	{
		Singleton<AppManager>.Instance.StatusBarHidden (hide);
	
	}

}
