/*
 * Plays TriviaScene rounds through the manager's button, erase, enter and keyboard calls, and
 * checks the scoring, the screens and the code-entry rules. Answer types a code one digit per
 * button and submits it. Play runs a whole round from a list of right or wrong flags. A correct
 * code comes from Question for the shown question text, and "0000" serves as a wrong one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TriviaTests : WorldTest
{
	/// <summary>
	/// Colours of the enter button: Red once the code is full, Grey while it is short.
	/// </summary>
	private static readonly Color Red = new Color(0.662f, 0.125f, 0.1725f), Grey = new Color(0.4039f, 0.4039f, 0.4039f);

	private static void Answer(TriviaScene s, string code)
	{
		// Each char maps to its digit, so '7' presses button 7.
		foreach (char c in code)
			s.manager.PressButton(c - '0');
		s.manager.EnterAnswer();
		World.Frame(0.02f);
	}

	private static TriviaScene Play(bool[] rightAnswers)
	{
		TriviaScene s = new TriviaScene(false);
		World.Frame(0.02f);
		for (int q = 0; q < rightAnswers.Length; q++)
		{
			Answer(s, rightAnswers[q] ? Question(s.questionText.text).answerCode : "0000");
			// There is no advance after the last answer, because that answer ends the round.
			if (q < rightAnswers.Length - 1)
				s.manager.nextQuestionNumber();
		}
		return s;
	}

	[Fact]
	public void RoundScoresRightAndWrongAnswersAndOpensTheWinScreen()
	{
		TriviaScene s = new TriviaScene(false);
		World.Frame(0.02f);
		Assert.Equal("Pregunta 1", s.numberQuestion.text);
		Assert.Equal("1/5", s.numberQuestionExtra.text);
		Sprite[] symbols = World.Get<Sprite[]>(s.manager, "sprites");
		HashSet<string> asked = new HashSet<string>();
		// Five questions, each asked only once. The second is answered wrong.
		for (int q = 0; q < 5; q++)
		{
			Assert.True(asked.Add(s.questionText.text));
			string code = q == 1 ? "0000" : Question(s.questionText.text).answerCode;
			Answer(s, code);
			// The fifth answer leads to the final score instead of the result screen, so the
			// per-question checks stop here.
			if (q == 4)
				break;
			Assert.Same(symbols[code[3] - '0'], s.answerCodes[3].sprite);
			Assert.True(s.screen.gameObject.activeSelf);
			Assert.Equal(q != 1, s.right.activeSelf);
			Assert.Equal(q == 1, s.wrong.activeSelf);
			s.manager.nextQuestionNumber();
			Assert.Equal("Pregunta " + (q + 2), s.numberQuestion.text);
			Assert.Equal(q + 2 + "/5", s.numberQuestionExtra.text);
		}

		// Four right answers at 10 points each give 40, which wins.
		Assert.Equal("Puntuación final: 40", s.questionText.text);
		Assert.True(s.winScreen.gameObject.activeSelf);
		Assert.False(s.loseScreen.gameObject.activeSelf);
		Assert.Equal("40 puntos", World.Get<Text>(s.winScreen, "puntos").text);

		s.winScreen.GetPrize();
		Assert.True(s.prizeScreen.gameObject.activeSelf);
		Assert.Equal("40 puntos", World.Get<Text>(s.prizeScreen, "puntos").text);
		// The prize date starts with today's day number.
		Assert.StartsWith(System.DateTime.Now.Day + "/", World.Get<Text>(s.prizeScreen, "date").text);
		s.winScreen.NextQuestion();
		Assert.False(s.winScreen.gameObject.activeSelf);

		// Reloading resets the numbering to question 1 and hides the prize screen.
		s.manager.ReloadTivia();
		Assert.Equal("Pregunta 1", s.numberQuestion.text);
		Assert.Equal("1/5", s.numberQuestionExtra.text);
		Assert.False(s.prizeScreen.gameObject.activeSelf);
		Answer(s, Question(s.questionText.text).answerCode);
		Assert.True(s.right.activeSelf);
	}

	[Fact]
	public void ExactlyThirtyPointsLoses()
	{
		// Three right answers give 30, and 30 is not enough to win.
		TriviaScene s = Play(new[] { true, false, true, false, true });
		Assert.True(s.loseScreen.gameObject.activeSelf);
		Assert.False(s.winScreen.gameObject.activeSelf);
		Assert.Equal("30 puntos", World.Get<Text>(s.loseScreen, "puntos").text);
	}

	[Fact]
	public void CodeEntryRules()
	{
		TriviaScene s = new TriviaScene(false);
		World.Frame(0.02f);
		string code = Question(s.questionText.text).answerCode;

		// An enter short of the code's length does nothing, and the enter button stays grey.
		foreach (char c in code.Substring(0, 3))
			s.manager.PressButton(c - '0');
		s.manager.EnterAnswer();
		World.Frame(0.02f);
		Assert.Equal(Grey, s.enter.image.color);
		Assert.False(s.screen.gameObject.activeSelf);

		// Full code: red; erasing the last symbol empties its slot and the underline blinks there.
		s.manager.PressButton(9);
		World.Frame(0.02f);
		Assert.Equal(Red, s.enter.image.color);
		s.manager.EraseButton();
		World.Frame(0.02f);
		Assert.Equal(Grey, s.enter.image.color);
		Assert.Null(s.answerCodes[3].sprite);
		Assert.Equal("blink", s.downLines[3].triggers[^1]);

		// A fifth symbol finds no slot.
		s.manager.PressButton(code[3] - '0');
		s.manager.PressButton(1);
		s.manager.EnterAnswer();
		World.Frame(0.02f);
		Assert.True(s.right.activeSelf);
		Assert.False(s.wrong.activeSelf);
	}

	[Fact]
	public void NumberModeTakesTheAnswerFromTheNumberPad()
	{
		TriviaScene s = new TriviaScene(true);
		World.Frame(0.02f);
		string code = Question(s.questionText.text).answerCode;

		// The keyboard opens empty the first time. The typed code is copied to prueba once done is
		// set and a frame runs.
		s.manager.Teclado();
		Assert.Equal(string.Empty, World.Keyboard.text);
		World.Keyboard.text = code;
		World.Keyboard.done = true;
		World.Frame(0.02f);
		Assert.Equal(code, s.prueba.text);
		s.manager.EnterAnswer();
		World.Frame(0.02f);
		Assert.True(s.right.activeSelf);

		s.manager.nextQuestionNumber();
		// Reopening the keyboard shows the previous code. An empty entry shows the placeholder,
		// and Enter then shows no wrong result.
		s.manager.Teclado();
		Assert.Equal(code, World.Keyboard.text);
		World.Keyboard.text = string.Empty;
		World.Keyboard.done = true;
		World.Frame(0.02f);
		Assert.Equal("_ _ _ _", s.prueba.text);
		s.manager.EnterAnswer();
		World.Frame(0.02f);
		Assert.False(s.wrong.activeSelf);
	}

	[Fact]
	public void EnablingTheTriviaCanvasShowsTheButtonsAgain()
	{
		TriviaScene s = new TriviaScene(false);
		World.Frame(0.02f);
		s.buttonsBar.gameObject.SetActive(false);
		s.downLines[0].triggers.Clear();

		// Adding TriviaCanvas alone shows the hidden buttons bar again and blinks the first
		// underline.
		Script<TriviaCanvas>(Make("TriviaCanvas"));

		Assert.True(s.buttonsBar.gameObject.activeSelf);
		Assert.Equal(new[] { "blink" }, s.downLines[0].triggers);
	}
}
