using UnityEngine;

/// <summary>
/// The app's shared state, kept across scenes: language, status bar, current bar, button, section and view,
/// and the interactive scene to open or coming back from.
/// </summary>
public class AppManager : Singleton<AppManager>
{
	public const string ON_CHANGE_LANGUAGE = "OnChangeLanguage";
	public const string ON_BAR_BUTTON_CHANGE = "OnBarButtonChange";

	public enum Language
	{
		Spanish,
		English
	}

	private Notifier notifier;
	private bool selectorResizing;

	public Language ActualLanguage { get; private set; }
	public MenuButtonContainerController CurrentBar { get; private set; }
	public GameObject CurrentBarButton { get; private set; }
	public int CurrentSectionIndex { get; set; }
	public SlideController CurrentView { get; private set; }
	public string OpenInteractive { get; set; }
	public bool ReturnFromInteractive { get; set; }

	private void Awake ()
	{
		notifier = new Notifier ();
		OpenInteractive = string.Empty;
	}

	/// <summary>
	/// Only sets the language; ChangeLanguage sends ON_CHANGE_LANGUAGE itself.
	/// </summary>
	public void SetLanguage (Language language)
	{
		ActualLanguage = language;
	}

	public void StatusBarHidden (bool hide)
	{
		Screen.fullScreen = hide;
	}

	public void SetCurrentBar (MenuButtonContainerController bar)
	{
		CurrentBar = bar;
	}

	public void SetCurrentBarButton (GameObject button)
	{
		CurrentBarButton = button;
		notifier.Notify (ON_BAR_BUTTON_CHANGE);
	}

	public void SetCurrentView (SlideController view)
	{
		CurrentView = view;
	}

	public void SetSelectorStartResize ()
	{
		selectorResizing = true;
	}

	public void SetSelectorEndResize ()
	{
		selectorResizing = false;
	}
}
