/*
 * Builds the trivia scene by hand under one inactive root: child objects carry the Text, Image,
 * Animator, Button and screen components, and there are ten one-pixel sprites plus the right and
 * wrong objects under the answered screen. The GameManager is added last, and its private
 * serialized fields are filled by name through World.Set from a name/value list before the root is
 * activated. The public fields hold the same objects, so a host can read and drive the scene
 * through them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The trivia scene as the host builds it: GameManager with its serialized fields, blank placeholder
/// sprites (no art), the answer, win, lose and prize screens.
/// </summary>
public class TriviaScene
{
	public GameManager manager;
	public Text questionText, numberQuestion, numberQuestionExtra, prueba;
	public Image[] answerCodes = new Image[4];
	public Animator[] downLines = new Animator[4];
	public Animator buttonsBar;
	public Button enter;
	public AnsweredScreen screen;
	public winScreen winScreen, loseScreen, prizeScreen;
	public GameObject right, wrong;

	public TriviaScene (bool isNumberType)
	{
		GameObject root = new GameObject ("Trivia");
		// The root stays inactive while it is built because, in Unity, a component added to an
		// inactive object does not wake until the object is activated, which happens only after
		// every field is set.
		root.SetActive (false);
		questionText = Ui<Text> ("Question", root);
		numberQuestion = Ui<Text> ("NumberQuestion", root);
		numberQuestionExtra = Ui<Text> ("NumberQuestionExtra", root);
		prueba = Ui<Text> ("Answer", root);
		prueba.text = "_ _ _ _";
		Sprite[] sprites = new Sprite[10];
		for (int i = 0; i < sprites.Length; i++) {
			// Ten blank sprites match the ten digits a player can press.
			sprites [i] = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f));
		}
		for (int i = 0; i < 4; i++) {
			answerCodes [i] = Ui<Image> ("Slot" + i, root);
			downLines [i] = Ui<Animator> ("Underline" + i, root);
		}
		buttonsBar = Ui<Animator> ("ButtonsBar", root);
		enter = Ui<Button> ("Enter", root);
		enter.gameObject.AddComponent<Image> ();
		screen = Ui<AnsweredScreen> ("AnsweredScreen", root);
		screen.gameObject.SetActive (false);
		right = new GameObject ("Right");
		wrong = new GameObject ("Wrong");
		right.transform.parent = wrong.transform.parent = screen.transform;
		// The answered screen's private right and wrong fields point at these same objects, which
		// Program also reads and resets.
		World.Set (screen, "right", right);
		World.Set (screen, "wrong", wrong);
		// The prize screen is built first because the win and lose screens each take its
		// GameObject as their prize.
		prizeScreen = Screen ("PrizeScreen", root, null, true);
		winScreen = Screen ("WinScreen", root, prizeScreen.gameObject, false);
		loseScreen = Screen ("LoseScreen", root, prizeScreen.gameObject, false);
		manager = root.AddComponent<GameManager> ();
		// The list is read as name/value pairs, and each name must match a GameManager field
		// exactly, as "ButtonsBar" does with its capitals; the isNumberType value comes from the
		// constructor argument.
		object[] fields = { "numberLettersCode", 4, "answersToWin", 5, "questionText", questionText, "numberQuestion", numberQuestion,
			"numberQuestionExtra", numberQuestionExtra, "sprites", sprites, "answerCodes", answerCodes, "winScreen", winScreen.gameObject,
			"loseScreen", loseScreen.gameObject, "prizeScreen", prizeScreen.gameObject, "screen", screen.gameObject,
			"ButtonsBar", buttonsBar.gameObject, "downLines", downLines, "enter", enter, "isNumberType", isNumberType,
			"answer", Ui<InputField> ("AnswerField", root), "prueba", prueba };
		// The index steps by 2, so fields[i] is a name and fields[i + 1] its value; the list must
		// therefore have an even length.
		for (int i = 0; i < fields.Length; i += 2) {
			World.Set (manager, (string)fields [i], fields [i + 1]);
		}
		root.SetActive (true);
	}

	/// <summary>
	/// Creates a GameObject with the given name as a child of parent, adds a new T to it and
	/// returns that component.
	/// </summary>
	private static T Ui<T> (string name, GameObject parent) where T : Component
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent.transform;
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Builds a winScreen with its own points and date Text children, sets its prize and
	/// isPrizeScreen fields, and leaves it inactive until the game shows it.
	/// </summary>
	private winScreen Screen (string name, GameObject parent, GameObject prize, bool isPrizeScreen)
	{
		winScreen s = Ui<winScreen> (name, parent);
		World.Set (s, "puntos", Ui<Text> (name + "Points", s.gameObject));
		World.Set (s, "date", Ui<Text> (name + "Date", s.gameObject));
		World.Set (s, "prize", prize);
		World.Set (s, "isPrizeScreen", isPrizeScreen);
		s.gameObject.SetActive (false);
		return s;
	}
}
