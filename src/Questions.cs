using System;

/// <summary>
/// One trivia question in both languages; answerCode is the pressed symbols' indices as decimal digits.
/// </summary>
[Serializable]
public class Questions
{
	public string question;
	public string englishquestion;
	public string answerCode;
	public int puntos;
}
