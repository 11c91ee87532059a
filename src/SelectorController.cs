/*
 * Animates a singleton selector highlight under the current bar button. On ON_BAR_BUTTON_CHANGE or
 * setButtonSize, it takes a target width and centre x from a button's RectTransform and resizes
 * toward them. Contract shrinks it to zero width. Both animations report their start and end to
 * AppManager, and Update eases the selector each frame until it is within the threshold.
 */
using UnityEngine;
using System;

public class SelectorController : Singleton<SelectorController> 
{
    private enum AnimationType
    {
        None,
        Resize,
        Contract
    }

    private const float slideSpeed = 10.0f;
    private const float animationThereshold = 0.05f;

    private float desiredWidth;
    private float desiredX;
    private AnimationType animationType;
    private RectTransform rectTransform;
    private Notifier notifier;

    private void Awake()
    {
        notifier = new Notifier();
        notifier.Subscribe(AppManager.ON_BAR_BUTTON_CHANGE, OnSelectedButtonChange);
        rectTransform = this.gameObject.GetComponent<RectTransform>();
        // The selector starts at zero width, so the first resize grows from nothing.
        rectTransform.sizeDelta = new Vector2(0, rectTransform.sizeDelta.y);
    }

    private void OnDestroy ()
    {
        if (notifier != null) {
            notifier.UnsubcribeAll ();
        }
    }

    private void Update()
    {
        if (animationType == AnimationType.Resize)
        {
            // Each frame covers deltaTime*10 of the remaining gap, about a sixth at 60 fps; Lerp
            // clamps its factor, so a long frame lands exactly on the target.
            float newWidth = Mathf.Lerp(rectTransform.sizeDelta.x, desiredWidth, Time.deltaTime * slideSpeed);
            float newX = Mathf.Lerp(rectTransform.anchoredPosition.x, desiredX, Time.deltaTime * slideSpeed);
            rectTransform.sizeDelta = new Vector2(newWidth, rectTransform.sizeDelta.y);
            rectTransform.anchoredPosition = new Vector3(newX, rectTransform.anchoredPosition.y, 0);
            // Width and position are both snapped once both are within the threshold.
            if (rectTransform.sizeDelta.x >= desiredWidth - animationThereshold &&
                rectTransform.sizeDelta.x <= desiredWidth + animationThereshold &&
                rectTransform.anchoredPosition.x >= desiredX - animationThereshold &&
                rectTransform.anchoredPosition.x <= desiredX + animationThereshold)
            {
                rectTransform.sizeDelta = new Vector2(desiredWidth, rectTransform.sizeDelta.y);
                rectTransform.anchoredPosition = new Vector3(desiredX, rectTransform.anchoredPosition.y, 0);
                animationType = AnimationType.None;
                Singleton<AppManager>.Instance.SetSelectorEndResize();
            }
        }
        else if (animationType == AnimationType.Contract)
        {
            float newWidth = Mathf.Lerp(rectTransform.sizeDelta.x, 0, Time.deltaTime * slideSpeed);
            rectTransform.sizeDelta = new Vector2(newWidth, rectTransform.sizeDelta.y);
            // Contract finishes on width alone, and x stays where it was.
            if (rectTransform.sizeDelta.x <= animationThereshold)
            {
                rectTransform.sizeDelta = new Vector2(0, rectTransform.sizeDelta.y);
                animationType = AnimationType.None;
                Singleton<AppManager>.Instance.SetSelectorEndResize();
            }
        }
    }

    private void OnSelectedButtonChange (params object[] args)
    {
        desiredWidth = Singleton<AppManager>.Instance.CurrentBarButton.GetComponent<RectTransform>().sizeDelta.x;
        // The target x is the button's x plus half its width: x 100 and width 80 give 140.
        desiredX = Singleton<AppManager>.Instance.CurrentBarButton.GetComponent<RectTransform>().anchoredPosition.x + desiredWidth / 2;
        Resize();
    }

    private void Resize()
    {
        // Calling Resize or Contract mid-animation switches the target at once, and the new
        // animation starts from the current width and x.
        animationType = AnimationType.Resize;
        Singleton<AppManager>.Instance.SetSelectorStartResize();
    }

    public void Contract()
    {
        animationType = AnimationType.Contract;
        Singleton<AppManager>.Instance.SetSelectorStartResize();
    }

    public void setButtonSize(RectTransform size)
    {
        desiredWidth = size.sizeDelta.x;
        desiredX = size.anchoredPosition.x + desiredWidth / 2;
        Resize();
    }
}
