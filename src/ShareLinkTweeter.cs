/*
 * Runs a share panel. EnterPanel opens the input and answer panels. ShareLink closes the input
 * panel, shows text 164 and passes the comment plus a fixed link suffix to
 * FacebookLogin.StartLogin. The OnSahreLinkTweeter notification then sets text 159 or 160, clears
 * the comment and closes the answer panel one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShareLinkTweeter : MonoBehaviour
{
	[SerializeField]
	private InputField comment;
	[SerializeField]
	private Text answerText;
	[SerializeField]
	private Animator panelPublic;
	[SerializeField]
	private Animator panelAnswer;
	[SerializeField]
	private Text urlText;

	private string extraText;
	private Notifier notifier;

	private void Start ()
	{
		notifier = new Notifier ();
		notifier.Subscribe ("OnSahreLinkTweeter", HandleLinlk);
		// The suffix begins with a space so it stays apart from the typed comment, and urlText
		// displays it too.
		extraText = " http://bit.ly/AndroidRenrivex";
		urlText.text = extraText;
	}

	private void OnDestroy ()
	{
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}
	
	public void EnterPanel ()
	{
		panelPublic.SetTrigger ("In");
		panelAnswer.SetTrigger ("In");
	}

	public void CloseButton ()
	{
		panelPublic.SetTrigger ("Out");
		panelAnswer.SetTrigger ("Out");
		comment.text = string.Empty;
	}

	public void ShareLink ()
	{
		panelPublic.SetTrigger ("Out");
		answerText.text = Singleton<TranslatorManager>.Instance.GetText (164);
		Singleton<FacebookLogin>.Instance.StartLogin (null, comment.text + extraText);
	}

	private void HandleLinlk (params object[] args)
	{
		bool sendEvent = (bool)args [0];
		if (sendEvent) {
			answerText.text = Singleton<TranslatorManager>.Instance.GetText (159);
		} else {
			answerText.text = Singleton<TranslatorManager>.Instance.GetText (160);
		}
		comment.text = string.Empty;
		StartCoroutine (WaitAnswerPanel ());
	}

	private IEnumerator WaitAnswerPanel ()
	{
		yield return new WaitForSeconds (1f);
		panelAnswer.SetTrigger ("Out");
	}
}
