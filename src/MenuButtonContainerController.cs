/*
 * Animates a row of bar buttons, the children of this object, sliding between two vertical
 * positions when the menu posts its slide-start notification for this bar's section. Start places
 * every child at -barHeight/2. It slides the bar in at once when the bar is the first bar, or when
 * returning from an interactive to section 3. OnMenuSlide schedules one Delayed call per button,
 * 0.1 s apart, each setting the next button moving. Update eases each moving button and posts
 * ON_BAR_SLIDE_END when the last button settles.
 */
using UnityEngine;

public class MenuButtonContainerController : MonoBehaviour 
{
	public static string ON_BAR_SLIDE_END = "OnBarSlideEnd";
	public static string ON_BAR_SLIDE_START = "OnBarSlideStart";

	private const float buttonSlideInDelay = 0.1f;
	
	private enum BarSlide
	{
		None,
		SlideIn,
		SlideOut
	}

	[SerializeField]
	private bool firstBarMenu;
	[SerializeField]
	private int sectionIndex;

	private RectTransform[] rectTransform;
	private BarSlide[]slideType;
	private GameObject[] buttons;

	private float slideSpeed = 10.0f;
	private float animationThereshold = 0.05f;
	/// <summary>
	/// Index of the next button to start moving; OnMenuSlide resets it to 0 and each Delayed call
	/// advances it, so the calls must fire in button order.
	/// </summary>
	private int currentIndex;
	private float barHeight;
	private Notifier notifier;
	private bool sIn;

	private void Start ()
	{
		notifier = new Notifier ();
		notifier.Subscribe (MenuController.ON_MENU_SLIDE_START,OnMenuSlide);
		buttons = new GameObject[this.gameObject.transform.childCount];
		slideType = new BarSlide[this.gameObject.transform.childCount];
		rectTransform = new RectTransform[this.gameObject.transform.childCount];
		for(int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = this.gameObject.transform.GetChild(i).gameObject;
			rectTransform[i] = buttons[i].GetComponent<RectTransform>();
			// barHeight ends up as the last child's height and is then used for every button.
			barHeight = rectTransform[i].rect.height;
			rectTransform[i].anchoredPosition = new Vector3(rectTransform[i].anchoredPosition.x,-barHeight/2,0);
		}
		
		// After an interactive, only section 3's bar is treated as the first bar, overriding the
		// Inspector value.
		if (Singleton<AppManager>.Instance.ReturnFromInteractive) {
			if (sectionIndex == 3) {
				firstBarMenu = true;
			} else {
				firstBarMenu = false;
			}
		} 

		if (firstBarMenu) {
			OnMenuSlide (true, sectionIndex);
		}
	}
	
	private void Update()
	{
		for(int i = 0; i < buttons.Length; i++)
		{						
			if(slideType[i] == BarSlide.SlideOut)
			{
				// Each frame covers deltaTime*10 of the remaining gap, which never quite closes,
				// so the threshold check snaps the button onto its target.
				float newY = Mathf.Lerp(rectTransform[i].anchoredPosition.y, -barHeight/2,Time.deltaTime*slideSpeed);
				rectTransform[i].anchoredPosition = new Vector3(rectTransform[i].anchoredPosition.x,newY,0);
				if(rectTransform[i].anchoredPosition.y >= -barHeight/2-animationThereshold)
				{
					rectTransform[i].anchoredPosition = new Vector3(rectTransform[i].anchoredPosition.x,-barHeight/2,0);
					slideType[i] = BarSlide.None;

					if (i == buttons.Length-1) {
						notifier.Notify (ON_BAR_SLIDE_END);
					}
				}
			}
			else if(slideType[i] == BarSlide.SlideIn)
			{
				// Slide-in moves the button one full bar height down, from -barHeight/2 to
				// -barHeight*1.5.
				float newY = Mathf.Lerp(rectTransform[i].anchoredPosition.y, -barHeight*1.5f,Time.deltaTime*slideSpeed);
				rectTransform[i].anchoredPosition = new Vector3(rectTransform[i].anchoredPosition.x,newY,0);
				if(rectTransform[i].anchoredPosition.y <= -barHeight*1.5f+animationThereshold)
				{
					rectTransform[i].anchoredPosition = new Vector3(rectTransform[i].anchoredPosition.x,-barHeight*1.5f,0);
					slideType[i] = BarSlide.None;

					if (i == buttons.Length-1) {
						notifier.Notify (ON_BAR_SLIDE_END);
					}
				}
			}
		}
	}

	private void OnDestroy ()
	{
		if (notifier != null) {
			notifier.UnsubcribeAll ();
		}
	}
	
	private void DelayedSlideOut()
	{
		slideType[currentIndex] = BarSlide.SlideOut;
		currentIndex++;
	}

	private void DelayedSlideIn ()
	{
		slideType [currentIndex] = BarSlide.SlideIn;
		currentIndex++;
	}

	private void OnMenuSlide (params object[] args)
	{
		// args holds a bool for slide in and an int section, where -1 means whichever bar
		// AppManager holds as current.
		int index = (int)args [1];
		
		if (sectionIndex == index || (index == -1 && Singleton<AppManager>.Instance.CurrentBar == this)) {
			// Dropping pending Delayed calls from an earlier slide keeps them from pushing
			// currentIndex past the new sequence.
			this.CancelInvoke ();
			currentIndex = 0;
			bool sBarIn = (bool)args [0];

			if (sBarIn) {
			
				// A newly shown bar selects its first button, while re-showing the current bar
				// passes its already-current button again.
				if (Singleton<AppManager>.Instance.CurrentBar != this) {
					Singleton<AppManager>.Instance.SetCurrentBarButton (buttons [0]);

				} else {
					Singleton<AppManager>.Instance.SetCurrentBarButton (Singleton<AppManager>.Instance.CurrentBarButton);
				}

				Singleton<AppManager>.Instance.SetCurrentBar (this);	

			} else {
			
				Singleton<SelectorController>.Instance.Contract ();

			}

			for (int i = 0; i < buttons.Length; i++) {
				if (sBarIn) {
					// With three buttons, the Delayed calls fire at 0, 0.1 and 0.2 s.
					this.Invoke ("DelayedSlideIn", i * buttonSlideInDelay);
				} else {
					this.Invoke ("DelayedSlideOut", i * buttonSlideInDelay);
				}
			}
		}

	}
}
