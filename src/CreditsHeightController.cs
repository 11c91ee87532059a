/*
 * Moves this object to sit one image height below the image's anchored y, 0.05 seconds after each
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsHeightController : MonoBehaviour {

    [SerializeField]
    Image image;
    // Use this for initialization
    void Start () {}	
    void OnEnable()
    {
        Invoke("SetTop", 0.05f);
    }
    void SetTop()
    {
        // Image height is width divided by the fitter's aspect ratio: width 800 and ratio 2 give
        // 400, so y becomes the image's y minus 400.
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.GetComponent<RectTransform>().anchoredPosition.x, -(image.GetComponent<RectTransform>().rect.width / image.gameObject.GetComponent<AspectRatioFitter>().aspectRatio) + image.GetComponent<RectTransform>().anchoredPosition.y);
    }
}
