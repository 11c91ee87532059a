/*
 * Slides the side menu panel horizontally between hidden at x = -width and shown at x = 0, with an
 * extra area shown while it is open. Slide is the entry point. It records the chosen section in
 * AppManager, posts ON_MENU_SLIDE_START with a bool and the section, and starts the matching
 * animation. Update eases the panel and posts ON_MENU_SLIDE_END when it settles.
 */
using UnityEngine;

public class MenuController : MonoBehaviour 
{
	public static string ON_MENU_SLIDE_END = "OnMenuSlideEnd";
	public static string ON_MENU_SLIDE_START = "OnMenuSlideStart";

	enum MenuSlide 
	{
		None,
		SlideIn,
		SlideOut
	}
	
	[SerializeField]
	private GameObject areaExtra;

	private RectTransform rectTransform;
	private MenuSlide slideType;
	private float slideSpeed = 10.0f;
	private Notifier notifier;
	private float menuWidth;
	private float animationThereshold = 0.05f;
	
	private void Start()
	{
		notifier = new Notifier ();
		rectTransform = this.gameObject.GetComponent<RectTransform>();
		menuWidth = rectTransform.rect.width;
		rectTransform.anchoredPosition = new Vector3(-menuWidth,rectTransform.anchoredPosition.y,0);
		// The menu starts hidden and inactive; SlideIn reactivates the object, because Update does
		// not run while it is inactive.
		this.gameObject.SetActive(false);
		areaExtra.SetActive (false);
	}
	
	private void Update()
	{
		if(slideType == MenuSlide.SlideOut)
		{
			float newX = Mathf.Lerp(rectTransform.anchoredPosition.x,-menuWidth,Time.deltaTime*slideSpeed);
			rectTransform.anchoredPosition = new Vector3(newX,rectTransform.anchoredPosition.y,0);
			if(rectTransform.anchoredPosition.x <= -menuWidth+animationThereshold)
			{
				rectTransform.anchoredPosition = new Vector3(-menuWidth,rectTransform.anchoredPosition.y,0);
				slideType = MenuSlide.None;
				// The object is deactivated only after a slide-out finishes, which stops Update
				// until the next SlideIn.
				this.gameObject.SetActive(false);
				notifier.Notify(ON_MENU_SLIDE_END);
			}
		}
		else if(slideType == MenuSlide.SlideIn)
		{
			float newX = Mathf.Lerp(rectTransform.anchoredPosition.x,0,Time.deltaTime*slideSpeed);
			rectTransform.anchoredPosition = new Vector3(newX,rectTransform.anchoredPosition.y,0);
			if(rectTransform.anchoredPosition.x >= -animationThereshold)
			{
				rectTransform.anchoredPosition = new Vector3(0,rectTransform.anchoredPosition.y,0);
				slideType = MenuSlide.None;
				notifier.Notify(ON_MENU_SLIDE_END);
			}
		}
	}

	private void OnDestroy ()
	{
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}
	
	private void SlideOut()
	{
		slideType = MenuSlide.SlideOut;
		areaExtra.SetActive (false);
	}
	
	private void SlideIn()
	{
		areaExtra.SetActive (true);
		this.gameObject.SetActive(true);
		slideType = MenuSlide.SlideIn;
	
	}

	public void Slide (int inIndex)
	{
		// A section press is ignored while the menu is sliding out, but -1 is always accepted.
		if (((slideType == MenuSlide.SlideIn || slideType==MenuSlide.None) && inIndex != -1) || inIndex == -1) {

			// Choosing the already-current section becomes -1, a plain toggle: with current
			// section 2, pressing 2 closes the menu and the bars receive -1.
			if (Singleton<AppManager>.Instance.CurrentSectionIndex == inIndex) {
				inIndex = -1;
			} else if (inIndex != -1) {
				Singleton<AppManager>.Instance.CurrentSectionIndex = inIndex;
			}

			// An open or opening menu closes and posts true; otherwise the menu opens and posts
			// false.
			if (rectTransform.anchoredPosition.x == 0 || slideType==MenuSlide.SlideIn) {
				notifier.Notify (ON_MENU_SLIDE_START, new object[]{ true, inIndex });
				SlideOut ();
			} else if (rectTransform.anchoredPosition.x != 0 || slideType==MenuSlide.SlideIn) {
				notifier.Notify (ON_MENU_SLIDE_START, new object[]{ false, inIndex });
				SlideIn ();
			} 
		}
	}
}
