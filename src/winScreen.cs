/*
 * Fills a result panel with the score; when flagged as the prize panel it also shows the day,
 * Spanish month name and 12-hour time, and GetPrize hands the stored score on to a linked panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class winScreen : MonoBehaviour {

	[SerializeField] private Text puntos;
	[SerializeField] private Text date;
	[SerializeField] private GameObject prize;
	[SerializeField] private bool isPrizeScreen;
	private int puntosInt;

	// Setting puntos
	public void setPuntos(int numberPuntos){
		this.puntosInt = numberPuntos;
		DateTime tmp = DateTime.Now;
		string mes = string.Empty;
		switch (tmp.Month) {
		case 1:
			mes = "Enero";
			break;
		case 2:
			mes = "Febrero";
			break;
		case 3:
			mes = "Marzo";
			break;
		case 4:
			mes = "Abril";
			break;
		case 5:
			mes = "Mayo";
			break;
		case 6:
			mes = "Junio";
			break;
		case 7:
			mes = "Julio";
			break;
		case 8:
			mes = "Agosto";
			break;
		case 9:
			mes = "Septiembre";
			break;
		case 10:
			mes = "Octubre";
			break;
		case 11:
			mes = "Noviembre";
			break;
		case 12:
			mes = "Diciembre";
			break;
		}
		string tmpDN = string.Empty;
		int h = 0;
		if (tmp.Hour >= 12) {
			// Hours 13–23 drop by 12 while 12 stays 12, so 15 shows as 3 pm; hour 0 stays 0 with
			// am.
			h = tmp.Hour > 12 ? tmp.Hour-12 : tmp.Hour;
			tmpDN = "pm";
		} else {
			h = tmp.Hour;
			tmpDN = "am";
		}
		string minute = string.Empty;
		// Minutes below 10 get a leading zero, so 7 shows as 07.
		if (tmp.Minute < 10) {
			minute = "" + 0;
		}
		// The date field is only touched when isPrizeScreen is set.
		if (isPrizeScreen) {
			this.date.text = "" + tmp.Day + "/" + mes + "   " + h + ":" + minute + "" + tmp.Minute + " " + tmpDN;
		}
		this.puntos.text = "" + numberPuntos + " " + Singleton<TranslatorManager>.Instance.GetText (121);
	}

	/*
	 * Metodos que se utilizan con en Windows para poder
	 * volver a jugar o reclamar un premio
	 */
	public void NextQuestion(){
		this.gameObject.SetActive (false);
	}

	public void GetPrize(){
		this.prize.SetActive (true);
		// Passes the score saved by setPuntos, which stays 0 if that was never called on this
		// panel.
		this.prize.GetComponent<winScreen> ().setPuntos (puntosInt);
	}
}
