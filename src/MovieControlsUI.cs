/*
 * Drives the controls of a video player each frame by polling SourceMedia's state. A spinning
 * loading image shows whenever the player is neither playing, paused nor stopped, and the timeline
 * marker follows playback while it plays. LoadAndPlay sets isLoading so that Update restarts
 * playback from the start once the player reports READY. A tap on the vertical timeline seeks in
 * proportion to its height. Play and Pause each swap the button sprite and rewire VideoPlayButton
 * to call the other, so one button toggles. An ONBLACKVIDEO notification blacks out the video
 * texture, and the subscription is dropped in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MovieControlsUI : MonoBehaviour {
    [SerializeField]
    MediaPlayerCtrl SourceMedia;
    [SerializeField]
    private float YThreshold = 0.3f;
    [SerializeField]
    Sprite PlayButtonSprite;
    [SerializeField]
    Sprite PauseButtonSprite;
    [SerializeField]
    Image VideoPlayImage;
    [SerializeField]
    Button ThumbnailPlayButton;
    [SerializeField]
    Button VideoPlayButton;
    [SerializeField]
    GameObject BottomVideoMenuUI;
    [SerializeField]
    Image TimelineCurrentBar;
    [SerializeField]
    RectTransform TimelineMarker;
    [SerializeField]
    RectTransform TimelineStart, TimelineEnd;
    [SerializeField]
    Canvas mainCanvas;
    [SerializeField]
    Image loading;

    bool IsPlaying;
    /// <summary>
    /// Set by LoadAndPlay and cleared by Update after the one restart that follows the player
    /// becoming READY.
    /// </summary>
    bool isLoading;

    public const string ONBLACKVIDEO = "OnBlackVideo";
    Notifier notifier;

    void Start() {
        isLoading = false;

        notifier = new Notifier();
        notifier.Subscribe(ONBLACKVIDEO, HandleOnCloseVideo);
    }

    void Update() {

        if (SourceMedia.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING) {
            if (loading.gameObject.activeSelf) {
                loading.gameObject.SetActive(false);
            }

            UpdateTimelineMarker();
        } else if (SourceMedia.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED || SourceMedia.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED) {
            if (loading.gameObject.activeSelf) {
                loading.gameObject.SetActive(false);
            }
        } else {
            if (!loading.gameObject.activeSelf) {
                loading.gameObject.SetActive(true);
            }

            // Turns the spinner 5 degrees per frame, so its speed depends on frame rate.
            loading.rectTransform.Rotate(0, 0, 5.0f);
        }

        // Stop then Play rewinds to zero, starts playback and leaves the button in its pause
        // state; clearing the flag keeps this to one restart per load.
        if (isLoading && SourceMedia.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY) {
            Stop();
            Play();
            isLoading = false;
        }

        if (Input.GetMouseButtonDown(0) || (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)) {
            Vector2 localPoint;
            // The press point is mapped into the canvas plane and then to world space, so it can
            // be compared with the world positions of the timeline ends.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(mainCanvas.transform as RectTransform, Input.mousePosition, mainCanvas.worldCamera, out localPoint);
            Vector3 globalPoint = mainCanvas.transform.TransformPoint(localPoint);

            if (globalPoint.x < TimelineStart.position.x + YThreshold) {
                if (globalPoint.x > TimelineStart.position.x - YThreshold) {
                    // The timeline runs downward, with TimelineStart at the top and TimelineEnd at
                    // the bottom; taps outside that span are ignored.
                    if (globalPoint.y >= TimelineEnd.position.y) {
                        if (globalPoint.y <= TimelineStart.position.y) {
                            float range = TimelineStart.position.y - TimelineEnd.position.y;
                            float g_range = TimelineStart.position.y - globalPoint.y;
                            // Distance down from the top divided by the full height: with Start at
                            // y 5, End at y 1 and a tap at y 4, percent is 1 / 4 = 0.25, so a
                            // duration of 200000 seeks to 50000.
                            float percent = g_range / range;
                            SourceMedia.SeekTo((int)(SourceMedia.GetDuration() * percent));
                            UpdateTimelineMarker();
                        }
                    }
                }
            }
        }
    }

    void OnDestroy() {
        if (notifier != null) {
            notifier.UnsubcribeAll();
        }
    }

    /// <summary>
    /// Converts the seek position into a fraction of the duration, then places the marker by
    /// interpolating between the two ends and fills the bar by the same fraction; for example 30000
    /// of 120000 gives 0.25, a quarter of the way from start to end.
    /// </summary>
    private void UpdateTimelineMarker() {
        float _percent = 0;
        // A position of zero keeps the fraction at 0 without dividing.
        if (SourceMedia.GetSeekPosition() > 0) {
            _percent = (float)SourceMedia.GetSeekPosition() / SourceMedia.GetDuration();
        }

        TimelineMarker.anchoredPosition = Vector3.Lerp(TimelineStart.anchoredPosition, TimelineEnd.anchoredPosition, _percent);
        TimelineMarker.position = Vector3.Lerp(TimelineStart.position, TimelineEnd.position, _percent);
        TimelineCurrentBar.fillAmount = _percent;
    }

    /// <summary>
    /// Starts playback from the thumbnail overlay, hiding its button and showing the bottom menu;
    /// the play button's sprite and listener are left as they are.
    /// </summary>
    public void ThumbnailPlay() {
        SourceMedia.Play();
        IsPlaying = true;
        ThumbnailPlayButton.gameObject.SetActive(false);
        BottomVideoMenuUI.SetActive(true);
    }

    /// <summary>
    /// 動画再生
    /// </summary>
    public void Play() {
        SourceMedia.Play();
        IsPlaying = true;

        VideoPlayImage.sprite = PauseButtonSprite;
        // Removing listeners first keeps exactly one handler on the button, so each click calls
        // only Pause.
        VideoPlayButton.onClick.RemoveAllListeners();
        VideoPlayButton.onClick.AddListener(delegate {
            Pause();
        });
    }

    /// <summary>
    /// 動画 一時停止
    /// </summary>
    public void Pause() {
        SourceMedia.Pause();
        IsPlaying = false;

        VideoPlayImage.sprite = PlayButtonSprite;
        VideoPlayButton.onClick.RemoveAllListeners();
        VideoPlayButton.onClick.AddListener(delegate {
            Play();
        });
    }

    /// <summary>
    /// 動画停止
    /// </summary>
    public void Stop() {
        // Pause runs first so the button shows the play sprite and is wired to Play before the
        // player is stopped and rewound.
        Pause();
        SourceMedia.Stop();
        SourceMedia.SeekTo(0);
        UpdateTimelineMarker();
    }

    /// <summary>
    /// 動画をロードする
    /// </summary>
    /// <param name="VideoName"></param>
    public void LoadVideo(string VideoName) {
        SourceMedia.Load(VideoName);
    }

    public void LoadAndPlay(string VideoName) {
        // Hides the status bar, then loads; playback starts later from Update once the player is
        // READY.
        AppManager.Instance.StatusBarHidden(true);

        LoadVideo(VideoName);
        isLoading = true;
    }

    /// <summary>
    /// Reads every pixel of the current video texture, overwrites each with black and uploads the
    /// result with Apply; GetPixels needs a readable texture. The args are ignored.
    /// </summary>
    public void HandleOnCloseVideo(params object[] args) {
        Color[] base_color = SourceMedia.GetVideoTexture().GetPixels();

        for (int i = 0; i < base_color.Length; i++) {
            base_color[i] = Color.black;
        }

        SourceMedia.GetVideoTexture().SetPixels(base_color);
        SourceMedia.GetVideoTexture().Apply();
    }
}
