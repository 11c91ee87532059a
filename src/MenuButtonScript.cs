/*
 * Toggles a button between opening the side menu and acting as a back button. ChangeMenuButton
 * shows the back sprite and stores a slide; the next press calls LeftToRightIn on that slide and
 * restores the menu sprite.
 */
using UnityEngine;

public class MenuButtonScript : MonoBehaviour 
{
	public const string CHANGE_MENU_BUTTON = "ChangeMenuButton";

	[SerializeField]
	private MenuController Menu;
	[SerializeField]
	private Sprite menuLines;
	[SerializeField]
	private Sprite back;

	private SlideController Return;
	private bool isMenu;


	private void Start ()
	{
		isMenu = true;
	}

	private void Update ()
	{

	}

	public void PushMenuButton ()
	{
		if (isMenu) {
			// With -1, MenuController.Slide toggles the menu without choosing a section.
			Menu.Slide (-1);
		} else {
			// With the default null argument of ChangeMenuButton there is no section to bring back.
			if (Return != null) {
				Return.LeftToRightIn ();
			}
			ChangeToMenu ();
		}
	}

	public void ChangeMenuButton (SlideController slide = null)
	{
		isMenu = false;
		this.gameObject.GetComponent <UnityEngine.UI.Image> ().sprite = back;
		Return = slide;
	}

	public void ChangeToMenu ()
	{
		isMenu = true;
		this.gameObject.GetComponent <UnityEngine.UI.Image> ().sprite = menuLines;
	}


}
