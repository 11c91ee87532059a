/*
 * Shows a short status message after a share attempt, on the OnSahreResult notification. The
 * handler puts translated text 159 or 160 into the message's first child Text according to
 * args[0]. It then activates the message and hides it 1.5 s later.
 */
using UnityEngine;

public class MessageStatus : MonoBehaviour 
{
	public GameObject message;

	private Notifier notifier;

	private void Start ()
	{
		notifier = new Notifier ();
		notifier.Subscribe ("OnSahreResult", OnHandleShare);
	}

	private void Update ()
	{
	}

	private void OnDestroy ()
	{
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}

	private void OnHandleShare (params object[] args)
	{
		bool share = (bool)args [0];
		if (share) {
			message.transform.GetChild (0).GetComponent <UnityEngine.UI.Text>().text = Singleton<TranslatorManager>.Instance.GetText (159);
		} else {
			message.transform.GetChild (0).GetComponent <UnityEngine.UI.Text>().text = Singleton<TranslatorManager>.Instance.GetText (160);
		}
		message.SetActive (true);
		this.Invoke ("DesactivateMessage", 1.5f);
	}
	
	private void DesactivateMessage ()
	{
		message.SetActive (false);
	}
}
