using UnityEngine;

/// <summary>
/// Deactivates its own GameObject, which also disables its colliders, so the trigger stops firing.
/// </summary>
public class ButtonhelpScript : MonoBehaviour {
	/*
	 *	Esta clase se encarga de desactivar la puerta paraque ya no se
	 *	le haga trigger
	 *  Esta clase es para el log de la primera puerta
	 */

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// Metodo que desactiva todo la puerta
	public void Desactivate(){
		this.gameObject.SetActive (false);
	}

}
