/*
 * Forwards the enter, play and stop events of an interactive, each tagged with a name the caller
 * supplies, to the AnalyticsManager singleton.
 */
using UnityEngine;

public class InteractivesHelperAnalytic : MonoBehaviour 
{
	public void SendAnalytic (string name)
	{
		Singleton<AnalyticsManager>.Instance.SendEnterInteractive (name);
	}

	public void SendPlayAnalytic (string name)
	{
		Singleton<AnalyticsManager>.Instance.SendPlayInteractive (name);
	}

	public void SendExitInteractive (string name)
	{
		Singleton<AnalyticsManager>.Instance.SendStopInteractive (name);
	}
}
