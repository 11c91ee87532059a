using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives one full-screen menu section, moving its RectTransform along x between -screenWidth, 0
/// and screenWidth with an eased lerp each frame.
/// </summary>
public class SlideController : MonoBehaviour
{
    /// <summary>
    /// Event triggered when the slider scene exits the screen
    /// </summary>
    public const string ON_SLIDE_EXIT = "OnSlideExit";

    /// <summary>
    /// The type of slide to be done, this is for internal use
    /// </summary>
    private enum SlideType
    {
        /// <summary>
        /// No slide is on action
        /// </summary>
        None = 0,

        /// <summary>
        /// Right to left slide, leaving screen
        /// </summary>
        RightToLeftOut = 1,

        /// <summary>
        /// Left to right slide, leaving screen
        /// </summary>
        LeftToRightOut = 2,

        /// <summary>
        /// Right to left slide, entering scene
        /// </summary>
        RightToLeftIn = 3,

        /// <summary>
        /// Left to right slide, entering scene
        /// </summary>
        LeftToRightIn = 4
    }

    /// <summary>
    /// Whether to offset the slide at the end of the screen rather than at the center of the screen when this object is instantiated
    /// </summary>
    [SerializeField]
    private bool startOffset;

    /// <summary>
    /// Whether to start the slide off the screen, invisible
    /// </summary>
    [SerializeField]
    private bool startHide = true;

    /// <summary>
    /// Name of the slider for analytics
    /// </summary>
    [SerializeField]
    private string name = string.Empty;

    /// <summary>
    /// The slide index referenced from MenuController
    /// </summary>
    [SerializeField]
    private int sectionIndex;

    /// <summary>
    /// True if this slide is a subview of the current scene
    /// </summary>
    [SerializeField]
    private bool subView;

    /// <summary>
    /// The rect transform for this slide
    /// </summary>
    private RectTransform rectTransform;

    /// <summary>
    /// The type of slide to be done
    /// </summary>
    private SlideType slideType;

    /// <summary>
    /// The speed of the slide transition
    /// </summary>
    private float slideSpeed = 8f;

    /// <summary>
    /// The end point of a slide start/end;
    /// </summary>
    private float endAnimationThereshold = 0.1f;

    /// <summary>
    /// Notification system for subscribing to events
    /// </summary>
    private Notifier notifier;

    /// <summary>
    /// The width of the scrren
    /// </summary>
    private float screenWidth;

    /// <summary>
    /// Called by Unity when the script starts execution
    /// </summary>
    void Start()
    {
        notifier = new Notifier();
        notifier.Subscribe(MenuController.ON_MENU_SLIDE_START, new NotificationCenter.NotifyDelegate(OnMenuSlide));

        rectTransform = gameObject.GetComponent<RectTransform>();
        screenWidth = rectTransform.rect.width;

        // Sections other than -1 and -2 start hidden off to the right on return from an
        // interactive scene; only -2 starts visible and replays the section-3 menu slide.
        if (AppManager.Instance.ReturnFromInteractive)
        {
            if (sectionIndex == -2)
            {
                startOffset = false;
                startHide = false;
                // The notify is deferred so other sections have run Start and subscribed before
                // the slide request is sent.
                StartCoroutine(ReturnFromInteractiveCharging());
            }
            else if (sectionIndex != -1)
            {
                startHide = true;
                startOffset = true;
            }
        }

        if (startOffset)
        {
            rectTransform.localPosition = new Vector3(screenWidth, rectTransform.localPosition.y, 0);
        }

        if (startHide)
        {
            // The parent is what gets hidden, so sections sharing a parent hide together.
            gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.parent.gameObject.SetActive(true);
            if (!subView)
            {
                AppManager.Instance.SetCurrentView(this);
                AppManager.Instance.CurrentSectionIndex = sectionIndex;
            }
            else
            {
                // A subview starts with its own object inactive and is not registered as the
                // current view.
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called by Unity every frame this script is enabled
    /// </summary>
    void Update()
    {
        if (slideType == SlideType.RightToLeftOut)
        {
            // Lerp toward the target by deltaTime*speed gives an ease-out that never quite
            // arrives, so the threshold check below snaps it in place. At 60 fps and speed 8 each
            // frame covers about 13% of the remaining distance.
            float newX = Mathf.Lerp(rectTransform.localPosition.x, -screenWidth, Time.deltaTime * slideSpeed);
            rectTransform.localPosition = new Vector3(newX, rectTransform.localPosition.y, 0);

            // Without this snap the slide would run forever and slideType would never return to
            // None.
            if (rectTransform.localPosition.x <= -screenWidth + endAnimationThereshold)
            {
                rectTransform.localPosition = new Vector3(-screenWidth, rectTransform.localPosition.y, 0);
                slideType = SlideType.None;
                if (!subView)
                {
                    gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
        else if (slideType == SlideType.LeftToRightIn)
        {
            // Entering slides use speed+1, so the incoming section settles slightly faster than
            // the outgoing one leaves.
            float newX = Mathf.Lerp(rectTransform.localPosition.x, 0, Time.deltaTime * (slideSpeed + 1));
            rectTransform.localPosition = new Vector3(newX, rectTransform.localPosition.y, 0);

            if (rectTransform.localPosition.x >= -endAnimationThereshold)
            {
                rectTransform.localPosition = new Vector3(0, rectTransform.localPosition.y, 0);
                slideType = SlideType.None;
            }
        }
        else if (slideType == SlideType.LeftToRightOut)
        {
            float newX = Mathf.Lerp(rectTransform.localPosition.x, screenWidth, Time.deltaTime * slideSpeed);
            rectTransform.localPosition = new Vector3(newX, rectTransform.localPosition.y, 0);

            if (rectTransform.localPosition.x >= screenWidth - endAnimationThereshold)
            {
                rectTransform.localPosition = new Vector3(screenWidth, rectTransform.localPosition.y, 0);
                slideType = SlideType.None;
                // A subview leaving to the right stays active, unlike the right-to-left exit which
                // deactivates it.
                if (!subView)
                {
                    gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        else if (slideType == SlideType.RightToLeftIn)
        {
            float newX = Mathf.Lerp(rectTransform.localPosition.x, 0, Time.deltaTime * (slideSpeed + 1));
            rectTransform.localPosition = new Vector3(newX, rectTransform.localPosition.y, 0);

            if (rectTransform.localPosition.x <= endAnimationThereshold)
            {
                rectTransform.localPosition = new Vector3(0, rectTransform.localPosition.y, 0);
                slideType = SlideType.None;
                // A pending interactive scene is opened only after an entering right-to-left slide
                // ends; the name is cleared first so it loads once.
                if (AppManager.Instance.OpenInteractive != string.Empty)
                {
                    string newInteractive = AppManager.Instance.OpenInteractive;
                    AppManager.Instance.OpenInteractive = string.Empty;
                    AppManager.Instance.ReturnFromInteractive = true;
                    SceneManager.LoadScene(newInteractive);
                }
            }
        }
    }

    /// <summary>
    /// Called by Unity right before destroying the object that this script is attached to
    /// </summary>
    private void OnDestroy()
    {
        if (notifier != null)
        {
            notifier.UnsubcribeAll();
        }
    }

    /// <summary>
    /// Defines a right to left slide going off the screen
    /// </summary>
    public void RightToLeftOut()
    {
        Canvas canvas = transform.parent.GetComponent<Canvas>();
        if (canvas != null)
        {
            // The leaving section is drawn at sorting order 0 so the entering one, set to 1,
            // covers it.
            canvas.sortingOrder = 0;
        }

        // Snaps to center first so the slide always starts from the on-screen position.
        rectTransform.localPosition = new Vector3(0, rectTransform.localPosition.y, 0);
        slideType = SlideType.RightToLeftOut;
    }

    /// <summary>
    /// Defines an instant slide off the right of the screen
    /// </summary>
    public void InstantOut()
    {
        rectTransform.localPosition = new Vector3(screenWidth, rectTransform.localPosition.y, 0);
    }

    /// <summary>
    /// Defines a right to left slide entering the screen
    /// </summary>
    public void RightToLeftIn()
    {
        // Calling this on the current view does nothing, which keeps repeated menu taps from
        // restarting the slide.
        if (AppManager.Instance.CurrentView != this)
        {
            if (subView)
            {
                gameObject.SetActive(true);
            }
            Canvas canvas = transform.parent.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.sortingOrder = 1;
            }

            rectTransform.localPosition = new Vector3(screenWidth, rectTransform.localPosition.y, 0);
            // The parent must be active before Update can animate the slide.
            gameObject.transform.parent.gameObject.SetActive(true);
            slideType = SlideType.RightToLeftIn;

            if (AppManager.Instance.CurrentView != this && !subView)
            {
                // The previous view is sent out before this one is registered, so CurrentView must
                // not be null here.
                AppManager.Instance.CurrentView.RightToLeftOut();
                AppManager.Instance.SetCurrentView(this);
                if (name != string.Empty)
                {
                    // Analytics is sent only for named sections.
                    AnalyticsManager.Instance.SendEnterSection(name);
                }
            }
        }
    }

    /// <summary>
    /// Defines a left to right slide leaving the screen
    /// </summary>
    public void LeftToRightOut()
    {
        Canvas canvas = transform.parent.GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.sortingOrder = 0;
        }

        rectTransform.localPosition = new Vector3(0, rectTransform.localPosition.y, 0);
        slideType = SlideType.LeftToRightOut;
    }

    /// <summary>
    /// Defines a left to right slide entering the screen
    /// </summary>
    public void LeftToRightIn()
    {
        // Like RightToLeftIn, but enters from the left and sends the previous view out to the
        // right.
        if (AppManager.Instance.CurrentView != this)
        {
            Canvas canvas = transform.parent.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.sortingOrder = 1;
            }

            rectTransform.localPosition = new Vector3(-screenWidth, rectTransform.localPosition.y, 0);
            gameObject.transform.parent.gameObject.SetActive(true);
            slideType = SlideType.LeftToRightIn;

            if (AppManager.Instance.CurrentView != this && !subView)
            {
                AppManager.Instance.CurrentView.LeftToRightOut();
                AppManager.Instance.SetCurrentView(this);
                if (name != string.Empty)
                {
                    AnalyticsManager.Instance.SendEnterSection(name);
                }
            }
        }
    }

    /// <summary>
    /// Defines a delayed slide action, called with a coroutine
    /// </summary>
    /// <param name="type">The type of slide to be done</param>
    /// <returns></returns>
    private IEnumerator DelayedSlide(SlideType type)
    {
        // Waits one second, then starts the slide and swaps the current view the same way as the
        // immediate slide methods.
        yield return new WaitForSeconds(1f);
        slideType = type;

        if (AppManager.Instance.CurrentView != this && !subView)
        {
            if (type == SlideType.LeftToRightIn)
            {
                AppManager.Instance.CurrentView.LeftToRightOut();
            }
            else
            {
                AppManager.Instance.CurrentView.RightToLeftOut();
            }
            AppManager.Instance.SetCurrentView(this);
            if (name != string.Empty)
            {
                AnalyticsManager.Instance.SendEnterSection(name);
            }
        }
    }

    /// <summary>
    /// Called when the menu slides
    /// </summary>
    /// <param name="args"></param>
    private void OnMenuSlide(params object[] args)
    {
        // Expects args as (bool show, int index); other types throw on cast.
        bool show = (bool)args[0];
        int index = (int)args[1];

        // Index -1 never triggers a slide; the matching section enters and every other non-subview
        // section leaves.
        if (sectionIndex == index && show && index != -1)
        {
            RightToLeftIn();
        }
        else if (show && index != -1 && !subView)
        {
            RightToLeftOut();
        }
    }

    /// <summary>
    /// Defines a coroutine action used to transition from an interactive scene to the main scene
    /// </summary>
    /// <returns></returns>
    IEnumerator ReturnFromInteractiveCharging()
    {
        yield return new WaitForSeconds(0.5f);
        // Asks section 3 to slide in, passing show = true.
        notifier.Notify(MenuController.ON_MENU_SLIDE_START, true, 3);
    }
}
