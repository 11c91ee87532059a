/*
 * Stores an id or URL from SetID, resolves it through YoutubeVideo.Instance.RequestVideo, and has
 * this object's MovieControlsUI load and play it.
 */
using UnityEngine;

public class YoutubeEasyMovieTexture : MonoBehaviour {
    string youtubeVideoIdOrUrl;
	void Start () {
    }

    void LoadYoutubeInTexture()
    {
        MovieControlsUI controls = gameObject.GetComponent<MovieControlsUI>();
        controls.LoadAndPlay(YoutubeVideo.Instance.RequestVideo(youtubeVideoIdOrUrl, 360));
    }

    public void SetID(string id)
    {
        youtubeVideoIdOrUrl = id;
        LoadYoutubeInTexture();
    }
}
