using UnityEngine;

/// <summary>
/// The screen after an answer: shows the "right" object or the "wrong" one.
/// </summary>
public class AnsweredScreen : MonoBehaviour
{
	[SerializeField] private GameObject right;
	[SerializeField] private GameObject wrong;

	public void setAnswered (bool isRight)
	{
		right.SetActive (isRight);
		wrong.SetActive (!isRight);
	}
}
