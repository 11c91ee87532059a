using UnityEngine;

public class ImageAnimatorHelp : MonoBehaviour {

	/* Classe que se encarga de manejar la imagen que
	 * desaparece despues de la primera animacion del canvas
	 * se uso 3 segundos despues de que el canvas le hizo close
	 */

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// Metodo que desactiva el gameobject
	public void Desactive(){
		// Public and without parameters, so an animation event or a button can call it.
		this.gameObject.SetActive (false);
	}
}
