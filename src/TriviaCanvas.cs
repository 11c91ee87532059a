using UnityEngine;

public class TriviaCanvas : MonoBehaviour {
	public const string Active = "active";

	private Notifier notifier; // Notifier pattern

	void Awake(){
		notifier = new Notifier ();
	}

	void OnDestroy(){
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}

	void Update(){
		
	}

	// Nota activada y se envia mensaje con notificador
	void OnEnable(){
		// Every enable sends "active", and GameManager then shows the buttons bar again.
		notifier.Notify (TriviaCanvas.Active);
	}

}
