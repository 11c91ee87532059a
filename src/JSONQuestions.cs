using UnityEngine;

/*
 * La clase que se encarga de leer las preguntas del JSON
 */

[System.Serializable]
public class JSONQuestions{
	/// <summary>
	/// JsonUtility fills this from a top-level "questions" array whose field names match.
	/// </summary>
	public Questions[] questions; // Todas las preguntas de la trivia img+codigo correspondiente
}
