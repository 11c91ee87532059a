using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends one analytics event for each thing that happened, carrying the section's or interactive's name.
/// </summary>
public class AnalyticsManager : Singleton<AnalyticsManager>
{
	public void SendEnterSection (string name)
	{
		Send ("EnterSection", name);
	}

	public void SendEnterInteractive (string name)
	{
		Send ("EnterInteractive", name);
	}

	public void SendPlayInteractive (string name)
	{
		Send ("PlayInteractive", name);
	}

	public void SendStopInteractive (string name)
	{
		Send ("StopInteractive", name);
	}

	public void SendClickMoreInfo (string name)
	{
		Send ("ClickMoreInfo", name);
	}

	private void Send (string eventName, string name)
	{
		Analytics.CustomEvent (eventName, new Dictionary<string, object> { { "name", name } });
	}
}
