/*
 * Posts MovieControlsUI.ONBLACKVIDEO through a Notifier created in Start whenever SetVideoBlack is
 * called.
 */
using UnityEngine;

public class HelpVideoBlack : MonoBehaviour 
{
	private Notifier notifier;

	private void Start ()
	{
		notifier = new Notifier ();
	}

	public void SetVideoBlack ()
	{
		notifier.Notify (MovieControlsUI.ONBLACKVIDEO);
	}
}
