using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/*
 * Esta clase se encarga de administrar el juego en general
 * llamar a los jsons para la trivia y administrar los puntos
 */
public class GameManager : MonoBehaviour {

	//Msg que se le envian a los demas metodos
	public const string WINTRIVIA = "Win_Trivia";
	public const string CORRECTTRIVIA = "Correct_Trivia";
	public const string INCORRECTTRIVIA = "Incorrect_Trivia";

	// Variables que se pueden configurar
	[SerializeField] private int numberLettersCode;
	[SerializeField] private int answersToWin;
	[SerializeField] private Text questionText;
	[SerializeField] private Text numberQuestion;
	[SerializeField] private Text numberQuestionExtra;
	[SerializeField] private Sprite [] sprites;
	[SerializeField] private Image [] answerCodes;
	[SerializeField] private GameObject winScreen;
	[SerializeField] private GameObject loseScreen;
	[SerializeField] private GameObject prizeScreen;
	[SerializeField] private GameObject screen;
	[SerializeField] private GameObject ButtonsBar;
	[SerializeField] private Animator[] downLines;
	[SerializeField] private Button enter;
	[SerializeField] private bool isNumberType;
	[SerializeField] private InputField answer;
	[SerializeField] private Text prueba;

	/// Variables importantes que manejan el flujo del juego
	private List<Questions> arrayQuestions; // Arreglo con todas las preguntas
	private Questions actual; // La actual pregunta
	private int actualImageCode; // Posiscion de donde se encuentra el codigo
	private string actualAnswer; // Respuesta actual al codigo
	private int numberCorrectAnswers;
	private int numberWrongAnswers; // number of wrong answers
	private int misPuntos;
	private bool enterAnswer;

	//Teclado
	private TouchScreenKeyboard keyboard;

	private Notifier notifier; // Notifier Pattern


	void Awake(){
		notifier = new Notifier();
		notifier.Subscribe (TriviaCanvas.Active,HandleActive);
		notifier.Subscribe (AppManager.ON_CHANGE_LANGUAGE,HandleLangueage);

		enterAnswer = false;
		numberCorrectAnswers = 0;
		numberWrongAnswers = 0;
		misPuntos = 0;
		actualAnswer = string.Empty;
		arrayQuestions = new List<Questions>();	
		// Questions must be loaded before the draw; an empty pool makes the draw index past the
		// end and throw.
		ReadQuestions ();
		GetRandomQuestion ();
		numberQuestion.text = Singleton<TranslatorManager>.Instance.GetText (110) + " 1";
		numberQuestionExtra.text = "1"+"/"+answersToWin;
	}

	void OnDestroy(){
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}

	// Método que se encarga de actualizar los colores
	// de la imagen dependiendo del estado general del juego
	void Update(){
		// Si la respuesta tiene la longitud del codigo
		// ponemos el boton de un color rojo
		if (actualAnswer.Length == numberLettersCode) {
			// Red only at the exact code length, the one length EnterAnswer accepts.
			this.enter.image.color = new Color (0.662f, 0.125f, 0.1725f);
		} else {
			this.enter.image.color = new Color (0.4039f, 0.4039f, 0.4039f);
		}

		// The answer is scored here, on the frame after EnterAnswer sets the flag, and the flag is
		// cleared so it scores once.
		if (enterAnswer) {
			screen.SetActive (true);
			ButtonsBar.GetComponent<Animator> ().SetTrigger ("Off");
			// actualAnswer is the pressed codes as decimal text, e.g. codes 3, 0, 7 give "307".
			if (actualAnswer == actual.answerCode) {
				notifier.Notify (CORRECTTRIVIA);
				this.SumaPuntos (actual.puntos);
				numberCorrectAnswers++;
				this.screen.GetComponent<AnsweredScreen> ().setAnswered (true);
			} else {
				notifier.Notify (INCORRECTTRIVIA);
				numberWrongAnswers++;
				this.screen.GetComponent<AnsweredScreen> ().setAnswered (false);
			}
			enterAnswer = false;

			// Answered questions leave the pool, so a round of answersToWin questions never
			// repeats one and needs at least that many in the JSON.
			arrayQuestions.Remove(actual); // kick the current question off the question pool.

			// The round ends after answersToWin answers, whether right or wrong.
			if ((numberWrongAnswers + numberCorrectAnswers)>=answersToWin) {
				this.questionText.text = Singleton<TranslatorManager>.Instance.GetText (150) + " " + misPuntos;
				screen.SetActive (false);
				// Strictly more than 30 wins, so exactly 30 points shows the lose screen.
				if (misPuntos > 30) {
					this.winScreen.SetActive(true);
					this.winScreen.GetComponent<winScreen>().setPuntos(misPuntos);
				} else {
					this.loseScreen.SetActive(true);
					this.loseScreen.GetComponent<winScreen>().setPuntos(misPuntos);
				}
				notifier.Notify (WINTRIVIA);
				ClearAnswer ();
			}
		}

		// Metodo del teclado que capta la respuesta asiganandol a la variable del actual
		if (keyboard != null && keyboard.done) {
			prueba.text = keyboard.text;
			actualAnswer = prueba.text;
			keyboard.text = string.Empty;
			if (prueba.text.Length == 0) {
				// This placeholder must match the one Teclado checks, or it is sent to the
				// keyboard as a typed answer.
				prueba.text = "_ _ _ _";
			}
			keyboard = null;
		}
	}

	// Llamamos a las cuestiones y las guardamos en el arreglo
	private void ReadQuestions(){
		TextAsset txt = Resources.Load ("interactivoQuestionsZennenor") as TextAsset;
		JSONQuestions json = JsonUtility.FromJson<JSONQuestions> (txt.text);
		Questions[] questions = json.questions;
		foreach (Questions q in questions) {
			arrayQuestions.Add (q);
		}
	}	

	// Cambiando de la lista y asignando nueva pregunta
	private void GetRandomQuestion(){
		// The upper bound is exclusive, so every index from 0 to Count - 1 can be drawn.
		int random = UnityEngine.Random.Range (0,arrayQuestions.Count);
		actual = arrayQuestions [random];

		if (Singleton<AppManager>.Instance.ActualLanguage == AppManager.Language.Spanish) {
			questionText.text = actual.question;
		} else {
			questionText.text = actual.englishquestion;
		}

		// ClearAnswer does nothing in number mode, so the answer is reset here as well.
		actualAnswer = string.Empty;
		this.ClearAnswer ();
	}

	// Método que cambia todo 
	private void ClearAnswer(){
		// Only symbol mode has image slots and underlines to reset.
		if (!isNumberType) {
			for (int i = 0; i < answerCodes.Length; i++) {
				this.answerCodes [i].color = new Color (1f,1f,1f,0f);
				this.answerCodes [i].sprite = null;
			}
			actualImageCode = 0;
			actualAnswer = string.Empty;

			// Con esto el "blink" queda bien
			for (int i = 0; i < downLines.Length; i++) {

				// Turning each object off and on puts its Animator back to the default state.
				this.downLines [i].gameObject.SetActive (false);
				this.downLines [i].gameObject.SetActive (true);
			}
			// Needs at least one underline; the blink starts again at the first slot.
			this.downLines [0].SetTrigger ("blink");
		}
	}

	// Método que se encarga de sumar puntos
	private void SumaPuntos(int puntos){
		misPuntos += puntos;
	}

	// Metodo que actualiza el estado actual del juego
	void HandleActive(params object[] arg){
		downLines[0].SetTrigger ("blink");
		ButtonsBar.SetActive (true);
	}

	void HandleLangueage(params object[] args){
		//Cambiamos el lenguaje de la pregunta
		if (Singleton<AppManager>.Instance.ActualLanguage == AppManager.Language.Spanish) {
			questionText.text = actual.question;
		} else {
			questionText.text = actual.englishquestion;
		}
		actualAnswer = string.Empty;
		this.ClearAnswer ();
	}

	// Metodo que da variable e imagen cuando el usuario oprime un boton
	// 1 ---> Escribio un boton
	public void PressButton(int code){
		// The answer length is checked against the number of slots; actualImageCode picks the
		// slot.
		if (actualAnswer.Length < answerCodes.Length) {
			this.answerCodes [actualImageCode].sprite = this.sprites [code];
			this.answerCodes [actualImageCode].color = new Color (1f,1f,1f,1f);
			this.downLines [actualImageCode].SetTrigger ("Off");
			actualImageCode++;
			// After the last slot there is no underline left to blink.
			if (actualImageCode < downLines.Length) {
				this.downLines [actualImageCode].SetTrigger ("blink");
			}
			actualAnswer += code;
		}

	}

	/// 2 ----> Metodo de erase en el codigo
	public void EraseButton(){
		if (actualAnswer.Length > 0) {
			string tmp = string.Empty;
			for (int i = 0; i < actualAnswer.Length - 1; i++) {
				tmp += actualAnswer [i];
			}
			actualAnswer = tmp;
			// Once every slot is full, actualImageCode equals downLines.Length and has no
			// underline.
			if (actualImageCode != downLines.Length) {
				this.downLines [actualImageCode].SetTrigger ("On");
			}
			actualImageCode--;
			this.downLines [actualImageCode].SetTrigger ("blink");
			this.answerCodes [actualImageCode].sprite = null;
			this.answerCodes [actualImageCode].color = new Color (1f,1f,1f,0f);
		}
	}

	// Metodo que regresa al menu
	public void ReturnMenu(string scene){
		UnityEngine.SceneManagement.SceneManager.LoadScene (scene);
	}

	/// 3 -----> Cuando el boton de enter es precionado
	public void EnterAnswer(){
		if (isNumberType) {
			actualAnswer = prueba.text;
		}
		if (actualAnswer.Length == numberLettersCode) {
			enterAnswer = true;
		}
	}

	/// 4 ----> Teclado
	public void Teclado(){
		string tmp = "";
		if (prueba.text == "_ _ _ _") {
			tmp = string.Empty;
		} else {
			tmp = prueba.text;
		}
		// Opens the number pad with the current answer; the placeholder is sent as empty.
		keyboard = TouchScreenKeyboard.Open (tmp, TouchScreenKeyboardType.NumberPad, false);
	}

	/// Metodo que reinicia la trivia
	public void ReloadTivia(){
		// Same reset as Awake, and it also hides the result screens.
		enterAnswer = false;
		numberCorrectAnswers = 0;
		numberWrongAnswers = 0;
		misPuntos = 0;
		actualAnswer = string.Empty;
		arrayQuestions = new List<Questions>();	
		ReadQuestions ();
		GetRandomQuestion ();
		numberQuestion.text = Singleton<TranslatorManager>.Instance.GetText (110) + " 1";
		numberQuestionExtra.text = "1"+"/"+answersToWin;
		this.screen.SetActive (false);
		this.ButtonsBar.SetActive (true);
		this.enter.image.color = new Color (0.4039f, 0.4039f, 0.4039f);
		this.winScreen.SetActive (false);
		this.loseScreen.SetActive (false);
		this.prizeScreen.SetActive (false);
	}

	/// Siguiente pregunta
	public void nextQuestionNumber(){
		this.GetRandomQuestion ();
		// The number shown is answered + 1, e.g. 2 right and 1 wrong show 4, and with answersToWin
		// 5 the counter shows "4/5".
		this.numberQuestion.text = Singleton<TranslatorManager>.Instance.GetText (110) + " " + (numberWrongAnswers+numberCorrectAnswers+1);
		ButtonsBar.SetActive (true);
		this.numberQuestionExtra.text = "" + (numberCorrectAnswers+numberWrongAnswers+1)+"/"+answersToWin;
	}

}
