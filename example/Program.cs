/*
 * Drives a TriviaScene from the console until its win or lose screen is active. Each input line's
 * digits are pressed as symbol indices, the answer is entered, and one frame is stepped so the
 * scene can react. If entering shows neither the right nor the wrong object, the code's digit
 * count is printed and the typed digits are erased. Otherwise the answered screen is hidden and,
 * unless the game has ended, the next question is requested.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the trivia in the terminal: each line of digits presses those symbols, then enter.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		TriviaScene scene = new TriviaScene (false);
		World.Frame (0.02f);
		Console.WriteLine ("Type the code as digits (0-9), then Enter.");
		while (!scene.winScreen.gameObject.activeSelf && !scene.loseScreen.gameObject.activeSelf) {
			Console.WriteLine ();
			Console.WriteLine (scene.numberQuestion.text + " (" + scene.numberQuestionExtra.text + "): " + scene.questionText.text);
			string line = Console.ReadLine ();
			// Null means console input has ended, so the game stops without printing a result.
			if (line == null) {
				return;
			}
			foreach (char c in line) {
				if (char.IsDigit (c)) {
					// Subtracting '0' turns the digit character into its index, so '7' presses
					// button 7.
					scene.manager.PressButton (c - '0');
				}
			}
			// Both objects are switched off first, so an active one afterwards can only come from
			// this entry.
			scene.right.SetActive (false);
			scene.wrong.SetActive (false);
			scene.manager.EnterAnswer ();
			World.Frame (0.02f);
			if (!scene.right.activeSelf && !scene.wrong.activeSelf) {
				Console.WriteLine ("The code has " + World.Get<int> (scene.manager, "numberLettersCode") + " digits.");
				while (World.Get<string> (scene.manager, "actualAnswer").Length > 0) {
					scene.manager.EraseButton ();
				}
				continue;
			}
			Console.WriteLine ((scene.right.activeSelf ? "Right! " : "Wrong. ") + "Score: " + World.Get<int> (scene.manager, "misPuntos"));
			scene.screen.gameObject.SetActive (false);
			// The last answer may have switched on the win or lose screen, and then no next
			// question is asked.
			if (!scene.winScreen.gameObject.activeSelf && !scene.loseScreen.gameObject.activeSelf) {
				scene.manager.nextQuestionNumber ();
			}
		}
		Console.WriteLine ();
		Console.WriteLine (scene.questionText.text);
		bool won = scene.winScreen.gameObject.activeSelf;
		Console.WriteLine ((won ? "You win! " : "You lose. ") + World.Get<UnityEngine.UI.Text> (won ? scene.winScreen : scene.loseScreen, "puntos").text);
	}
}
